namespace Ixlelin.Framework.UI
{
    using Dot.StreamObject;
    using Ixlelin.Framework.Util;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    /// <summary>
    /// A field of a form. STATUS_CODE lists the view statuses in which it can be edited ("ADDNEW,UPDATE");
    /// "" is read-only, "HIDDEN" is not shown.
    /// </summary>
    public class AComponent
    {
        public string Name { get; set; } = "";
        public virtual string Text { get; set; } = "";
        public string Caption { get; set; } = "";
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public string STATUS_CODE { get; set; } = "";
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }
        public string OnBlurEvents { get; set; } = "";

        public bool IsEditable(string cVIEW_STATUS_CODE)
        {
            return cVIEW_STATUS_CODE != "" && STATUS_CODE.Split(',').Contains(cVIEW_STATUS_CODE);
        }

        /// <summary>The HTML of the field; cEvents is added to an editable one.</summary>
        public virtual string Html(bool bEditable, string cEvents)
        {
            return "<input name=\"" + Name + "\" value=\"" + Encode(Text) + "\"" + (Length > 0 ? " maxlength=\"" + Length + "\"" : "")
                + (bEditable ? cEvents : " readonly") + ">";
        }

        protected static string Encode(string cText) { return HttpUtility.HtmlAttributeEncode(cText ?? ""); }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; } = "";
    }

    public class WebDateBox : AComponent
    {
        public string Title { get; set; } = "";

        public override string Html(bool bEditable, string cEvents)
        {
            return base.Html(bEditable, cEvents).Replace("<input ", "<input title=\"" + Encode(Title) + "\" placeholder=\"" + Encode(Title) + "\" ");
        }
    }

    public class WebDigitBox : AComponent { }

    public class WebFloatBox : AComponent { }

    public class WebMemoBox : AComponent
    {
        public override string Html(bool bEditable, string cEvents)
        {
            return "<textarea name=\"" + Name + "\"" + (bEditable ? cEvents : " readonly") + ">" + HttpUtility.HtmlEncode(Text) + "</textarea>";
        }
    }

    /// <summary>A check box; it posts "True" when ticked.</summary>
    public class WebCheckBox : AComponent
    {
        public override string Html(bool bEditable, string cEvents)
        {
            return "<input type=\"checkbox\" name=\"" + Name + "\" value=\"True\"" + (new XConvert().ToBoolean(Text) ? " checked" : "")
                + (bEditable ? cEvents : " onclick=\"return false\"") + ">";
        }
    }

    public class WebHideBox : AComponent
    {
        public override string Html(bool bEditable, string cEvents)
        {
            return "<input type=\"hidden\" name=\"" + Name + "\" value=\"" + Encode(Text) + "\">";
        }
    }

    /// <summary>A caption: text only, not posted.</summary>
    public class WebCaption : AComponent
    {
        public override string Html(bool bEditable, string cEvents) { return "<span>" + HttpUtility.HtmlEncode(Text) + "</span>"; }
    }

    /// <summary>A select: Text is the chosen value, or its first option while none is chosen.</summary>
    public class WebOption : AComponent
    {
        public VContexts Option { get; set; } = new VContexts();
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";

        public override string Text
        {
            get { return base.Text == "" && Option.Count > 0 ? Option.Keys.First() : base.Text; }
            set { base.Text = value; }
        }

        public void Add(string cValue, string cCaption) { Option[cValue] = cCaption; }

        public override string Html(bool bEditable, string cEvents)
        {
            if (!bEditable)
            {
                return new WebHideBox { Name = Name, Text = Text }.Html(false, "") + (STATUS_CODE == "HIDDEN" ? "" : "<span>" + HttpUtility.HtmlEncode(Option[Text]) + "</span>");
            }
            return "<select name=\"" + Name + "\"" + cEvents + ">"
                + string.Concat(Option.Select(o => "<option value=\"" + Encode(o.Key) + "\"" + (o.Key == Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(o.Value) + "</option>"))
                + "</select>";
        }
    }

    public class WebBrowser
    {
        public string UGET_CODE { get; set; } = "";
        public string Data_Viewer { get; set; } = "";
        public string ACTIVE_FIELD { get; set; } = "";
    }

    /// <summary>The text of a lookup, with the select of its field (XWebOption).</summary>
    public class WebLookup
    {
        public string Text { get; set; } = "";
        public string UGET_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebOption XWebOption { get; set; } = new WebOption();
    }

    /// <summary>The buttons of a toolbar, each a row of ZZBTNSM.</summary>
    public class WebBTNS : List<VContexts> { }

    /// <summary>
    /// The input form of a screen: its fields (AddObject), the read-only ones shown last (AuthObject), and the
    /// fields whose change re-renders the page (AddXDepend).
    /// </summary>
    public class XForm
    {
        public string UID_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public List<AComponent> Objects { get; private set; } = new List<AComponent>();
        public List<WebCaption> AuthObjects { get; private set; } = new List<WebCaption>();
        public List<string> Depends { get; private set; } = new List<string>();

        public void AddObject(AComponent oComponent) { Objects.Add(oComponent); }
        public void AuthObject(WebCaption oCaption) { AuthObjects.Add(oCaption); }
        public void AddXDepend(List<string> oDepends) { Depends.AddRange(oDepends); }
    }

    /// <summary>
    /// The execution status of a page, kept in hidden fields of its form; IsPostBack is "" on a GET.
    /// </summary>
    public class XStatus
    {
        public static readonly string[] FIELDS = { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZLiveBlock", "LOGON_LANG" };
        private VContexts _Values = new VContexts();

        public string this[string cKey]
        {
            get { return _Values[cKey]; }
            set { _Values[cKey] = value; }
        }

        public void OnInit(HttpContext oHttpContext)
        {
            foreach (string cField in FIELDS)
            {
                _Values[cField] = ZZGeneral.XRequest(cField);
            }
            _Values["IsPostBack"] = oHttpContext.Request.HttpMethod == "POST" ? "True" : "";
        }
    }

    /// <summary>
    /// Values of a screen's panels, kept in the ASP.NET session per UID_CODE.
    /// </summary>
    public class WebPanels
    {
        public string UID_CODE { get; set; } = "";

        private object Get(string cPanel, string cKey) { return HttpContext.Current.Session[UID_CODE + "|" + cPanel + "|" + cKey]; }
        private void Set(string cPanel, string cKey, object oValue) { HttpContext.Current.Session[UID_CODE + "|" + cPanel + "|" + cKey] = oValue; }

        public string this[string cPanel, string cKey]
        {
            get { return (Get(cPanel, cKey) as string) ?? ""; }
            set { Set(cPanel, cKey, value); }
        }

        public void setValue(string cPanel, string cKey, VContexts oValues) { Set(cPanel, cKey, oValues); }

        public VContexts getVContexts(string cPanel, string cKey) { return (Get(cPanel, cKey) as VContexts) ?? new VContexts(); }
    }
}
