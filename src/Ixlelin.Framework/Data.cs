namespace Ixlelin.Framework
{
    using Dot.StreamObject;
    using System.Collections.Generic;

    /// <summary>
    /// The captions of the labels, buttons and messages (table ZZCAPTNM; UID_CODE "" for every screen).
    /// </summary>
    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName { get; set; } = "";

        public void LoadCaption()
        {
            foreach (VContexts oRow in new StreamContext(DbName).Query("SELECT * FROM ZZCAPTNM"))
            {
                _Captions[oRow["UID_CODE"] + "|" + oRow["LABEL_ID"]] = oRow["CAPTION"];
            }
        }

        /// <summary>The screen's caption of a label, else the one for every screen, else the label itself.</summary>
        public string Caption(string cUID_CODE, string cLabel)
        {
            string cCaption;
            return _Captions.TryGetValue(cUID_CODE + "|" + cLabel, out cCaption) ? cCaption : Caption(cLabel);
        }

        public string Caption(string cLabel)
        {
            string cCaption;
            return _Captions.TryGetValue("|" + cLabel, out cCaption) ? cCaption : cLabel;
        }
    }
}

namespace Ixlelin.Framework.Data
{
    using Dot.StreamObject;
    using Ixlelin.Framework.UI;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The options of a select (table ZZOPTNM): value and caption in ORDINAL order.
    /// </summary>
    public class XOption
    {
        public string UID_CODE { get; set; } = "";
        public string OPT_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public VContexts Option { get; private set; }

        public void Process()
        {
            Option = new VContexts();
            foreach (VContexts oRow in Trans.Query("SELECT * FROM ZZOPTNM WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE))
            {
                Option[oRow["OPT_VALUE"]] = oRow["OPT_CAPTION"];
            }
        }
    }

    /// <summary>
    /// The fields of a screen whose change re-renders the page at once (table ZZDEPNDM).
    /// </summary>
    public class XDepend
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<string> Depends { get; private set; }

        public void Process()
        {
            Depends = Trans.Query("SELECT FIELD_NAME FROM ZZDEPNDM WHERE UID_CODE = @p0", UID_CODE).Select(r => r["FIELD_NAME"]).ToList();
        }
    }

    /// <summary>
    /// The custom fields of a screen (table ZZCDFM), in ORDINAL order.
    /// </summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; }

        public void Process()
        {
            ZZCDFS = Trans.Query("SELECT * FROM ZZCDFM WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>
    /// The buttons of the codes of BTNS_CODE (";"-list) and of class BTN_CLASS_CODE (table ZZBTNSM); BTNS is null when none.
    /// </summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string BTN_CLASS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebBTNS BTNS { get; private set; }

        public void Process()
        {
            WebBTNS oBTNS = new WebBTNS();
            foreach (string cCode in BTNS_CODE.Split(';').Where(c => c != ""))
            {
                oBTNS.AddRange(Trans.Query("SELECT * FROM ZZBTNSM WHERE BTNS_CODE = @p0 AND BTN_CLASS_CODE = @p1 ORDER BY ORDINAL", cCode, BTN_CLASS_CODE));
            }
            BTNS = oBTNS.Count > 0 ? oBTNS : null;
        }
    }

    /// <summary>
    /// The toolbar: the BASIC buttons of BTNS_CODE.
    /// </summary>
    public class dbToolbar
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebBTNS XWebBTNS { get; private set; }

        public void Process()
        {
            ZZBTNS oBTNS = new ZZBTNS { BTNS_CODE = BTNS_CODE, UID_CODE = UID_CODE, BTN_CLASS_CODE = "BASIC", Trans = Trans, DATA_STATUS_CODE = DATA_STATUS_CODE };
            oBTNS.Process();
            XWebBTNS = oBTNS.BTNS ?? new WebBTNS();
        }
    }

    /// <summary>
    /// The main panel of a screen: Create makes its WebPanels.
    /// </summary>
    public class dbTab
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        public void Create() { Panels = new WebPanels { UID_CODE = UID_CODE }; }
    }
}
