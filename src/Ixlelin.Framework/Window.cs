/*
 * Drives the screens of the site. BaseAction turns the posted event name into a call to one of its
 * virtual hooks. WebCellsPanel builds a paged list from a query definition through ZZSQLStatement
 * and ZZQLite, and keeps the rows in a Wxf. Window reads the posted values in OnInit and writes
 * one form in Render. The form holds hidden status fields, a toolbar, a lookup, errors, the fields
 * and the list. Its script go() fills the ZZEvent fields and submits, so every click comes back as
 * a new request's event.
 */
namespace Ixlelin.Framework.UI
{
    using Dot.StreamObject;
    using Ixlelin.Framework.Business;
    using Ixlelin.Framework.Data;
    using Ixlelin.Framework.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// A screen's controller: one request is OnInit, Process, Render. Process dispatches on ZZEventArgs.
    /// </summary>
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public virtual void OnInit(HttpContext oHttpContext) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnUpdate() { }
        public virtual void OnAddNew() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
        public virtual void Render(HtmlTextWriter oTextWriter) { }

        /// <summary>
        /// The empty event and the navigation events all go to OnRetrieve, which gets the event
        /// name itself as the defined code.
        /// </summary>
        public virtual void Process()
        {
            switch (ZZEventArgs)
            {
                case "": case "FIRST": case "PREV": case "NEXT": case "LAST": case "CANCEL": case "LOOKUP": case "PICKUP": case "ACTIVETAB":
                    OnRetrieve(ZZEventArgs);
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                case "SAVE":
                    // A SAVE whose view status is neither ADDNEW nor UPDATE calls no hook.
                    if (ZZVIEW_STATUS_CODE == "ADDNEW")
                    {
                        OnAddNew();
                    }
                    else if (ZZVIEW_STATUS_CODE == "UPDATE")
                    {
                        OnUpdate();
                    }
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                default:
                    // An event with no known name is split at its first colon. "XDEPEND:City"
                    // calls OnUserDef("XDEPEND", "City"), and "PRINT" calls OnUserDef("PRINT",
                    // "").
                    int iPos = ZZEventArgs.IndexOf(':');
                    OnUserDef(iPos < 0 ? ZZEventArgs : ZZEventArgs.Substring(0, iPos), iPos < 0 ? "" : ZZEventArgs.Substring(iPos + 1));
                    break;
            }
        }
    }

    /// <summary>
    /// The list of a query definition (USQL_CODE): PageSize rows a page, the page posted as Name_Page, the rows
    /// filtered by the lookup clauses, the current row marked by Pointer_Value; a row posts PICKUP with its PK_DATA.
    /// </summary>
    public class WebCellsPanel
    {
        /// <summary>
        /// Each clause is kept as mode, fields and value, and is applied only when Process builds
        /// the query. A clause added after Process has no effect until Process runs again.
        /// </summary>
        private List<string[]> _Clauses = new List<string[]>();

        public string Name { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public bool IsRender { get; set; }
        public string DbName { get; set; } = "";
        public int PageSize { get; set; } = 15;
        public bool WxfLook_Up { get; set; }
        public string ZZMUKI_EDITION { get; set; } = "";
        public StreamContext Trans { get; set; }
        public VContexts VIEW_STATUS { get; set; } = new VContexts();
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string Pointer_Value { get; set; } = "";
        public Wxf Wxf { get; private set; }
        public int Pages { get; private set; }

        /// <summary>
        /// Takes the posted page number, or "" when none was posted; Process later clamps it into
        /// range.
        /// </summary>
        public void OnInit(HttpContext oHttpContext) { VIEW_STATUS["PAGE"] = ZZGeneral.XRequest(Name + "_Page"); }

        public void AddXWhereClause(string cMode, string cFields, string cValue) { _Clauses.Add(new[] { cMode, cFields, cValue }); }

        public void Process()
        {
            ZZSQLStatement oStatement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
            oStatement.Process(USQL_CODE);
            ZZQLite oZZQLite = oStatement.oZZQLite;
            foreach (string[] oClause in _Clauses)
            {
                oZZQLite.AddXWhereClause(oClause[0], oClause[1], oClause[2]);
            }
            oZZQLite.Make();

            // Counts the filtered rows by using the whole statement as a subquery.
            int iRows = int.Parse(Trans.Query("SELECT COUNT(*) AS N FROM (" + oZZQLite.SQLStatement + ")")[0]["N"]);
            // With 31 rows and 15 rows a page, (31+14)/15 gives 3 pages. With 0 rows the result is
            // 0, which Max raises to 1, so there is at least one page.
            Pages = Math.Max(1, (iRows + PageSize - 1) / PageSize);
            // Keeps the requested page between 1 and Pages. A posted 9 with 3 pages becomes 3, and
            // anything below 1 becomes 1.
            int iPage = Math.Min(Math.Max(1, VIEW_STATUS.getInteger("PAGE")), Pages);
            // Writes the clamped page back, so Html's hidden field and its bold page number show
            // the page actually read.
            VIEW_STATUS["PAGE"] = iPage.ToString();

            QueryRows oRows = new QueryRows(Trans);
            // Page 3 with 15 rows a page reads rows 31 to 45 (OFFSET 30). ZZSQLStatement gets no
            // Restrict here, so the inner statement has no LIMIT of its own.
            oRows.CommandText = "SELECT * FROM (" + oZZQLite.SQLStatement + ") LIMIT " + PageSize + " OFFSET " + (iPage - 1) * PageSize;
            oRows.Open();
            Wxf = new Wxf();
            Wxf.XDeclareStart();
            // The Wxf columns follow AttributeMappings, which is also the SELECT column order.
            // That is why oRows[i] below matches mapping i.
            oZZQLite.AttributeMappings.ForEach(Wxf.XDeclare);
            Wxf.XDeclareFinal();
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN { Trans = Trans };
            for (; !oRows.EOF; oRows.MoveNext())
            {
                Wxf.AddNew();
                List<string> oPK_DATA = new List<string>();
                for (int i = 0; i < oZZQLite.AttributeMappings.Count; i++)
                {
                    AttributeMapping oMapping = oZZQLite.AttributeMappings[i];
                    Wxf[oMapping.Name] = oRows[i];
                    // Each column that ZZCOLUMN reports as a key column, after getDefault, adds a
                    // Base64 text of "COLUMN=value".
                    oZZCOLUMN.getDefault(oMapping.TableName, oMapping.ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        oPK_DATA.Add(ZZGeneral.Base64Encoder(oMapping.ColumnName + "=" + oRows[i]));
                    }
                }
                // Base64 text has no "|", so the joined pairs can be split again. Spliter's
                // default separators read them back when DecodeBase64 is set.
                Wxf.PK_DATA = string.Join("|", oPK_DATA);
                Wxf.Update();
            }
            oRows.Close();
        }

        /// <summary>
        /// Needs Process to have run first, since it reads Wxf and Pages.
        /// </summary>
        public string Html(ZZCaptions oCaptions)
        {
            StringBuilder oHtml = new StringBuilder("<table class=\"list\"><tr>");
            foreach (AttributeMapping oColumn in Wxf.Columns)
            {
                oHtml.Append("<th>" + HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + oColumn.ColumnName)) + "</th>");
            }
            foreach (DataRow oRow in Wxf.Table.Rows)
            {
                string cPK_DATA = (string)oRow["PK_DATA"];
                // Each row closes the row before it. Clicking a row posts PICKUP with status VIEW
                // and the row's PK_DATA, and the row whose PK_DATA equals Pointer_Value is marked
                // "cur".
                oHtml.Append("</tr><tr" + (cPK_DATA == Pointer_Value ? " class=\"cur\"" : "") + " onclick=\"go('PICKUP','VIEW','" + cPK_DATA + "')\">");
                foreach (AttributeMapping oColumn in Wxf.Columns)
                {
                    oHtml.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(oRow[oColumn.Name])) + "</td>");
                }
            }
            // The hidden Name_Page field carries the page back, and OnInit reads it on the next
            // request.
            oHtml.Append("</tr></table><div class=\"pager\"><input type=\"hidden\" name=\"" + Name + "_Page\" value=\"" + VIEW_STATUS["PAGE"] + "\">");
            for (int i = 1; i <= Pages; i++)
            {
                // Other pages call page(), which sets that hidden field and posts ACTIVETAB.
                // BaseAction routes ACTIVETAB to OnRetrieve.
                oHtml.Append(i.ToString() == VIEW_STATUS["PAGE"] ? "<b>" + i + "</b> " : "<a href=\"#\" onclick=\"page('" + Name + "'," + i + ");return false\">" + i + "</a> ");
            }
            return oHtml.Append("</div>").ToString();
        }
    }

    /// <summary>
    /// The page of a screen: the hidden status fields, the tab, the toolbar, the lookup, the exceptions, the form
    /// and the list, in one posted form.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// In go(), DEFAULT first empties every field inside .xf. A missing status keeps the
        /// current ZZVIEW_STATUS_CODE. RefreshData posts "m:u", which Process splits into action
        /// and defined code.
        /// </summary>
        private const string SCRIPT = "function go(a,s,o){var f=document.forms[0];if(a=='DEFAULT')f.querySelectorAll('.xf input,.xf textarea,.xf select').forEach(function(e){if(e.type=='checkbox')e.checked=false;else e.value='';});"
            + "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s==null?f.ZZVIEW_STATUS_CODE.value:s;f.ZZEventOpts.value=o||'';f.submit();}"
            + "function RefreshData(u,m,n){go(m+':'+u);}function page(n,i){document.forms[0][n+'_Page'].value=i;go('ACTIVETAB','VIEW');}";
        private const string STYLE = "body{font-family:sans-serif;font-size:13px}th{text-align:left;font-weight:normal;color:#444;padding-right:6px}"
            + ".tab a{display:inline-block;padding:4px 12px;background:#36c;color:#fff;text-decoration:none}.bar,.lookup{margin:6px 0}"
            + ".err{color:#c00}.list{border-collapse:collapse;margin-top:10px}.list td,.list th{border:1px solid #ccc;padding:2px 6px}"
            + ".list tr:hover td{background:#eef;cursor:pointer}.list tr.cur td{background:#ffd}input[readonly],textarea[readonly]{background:#eee}";
        /// <summary>
        /// The form and the toolbar start empty, so OnInit and Render work when none was added. The
        /// lookup and the list stay null until added and are checked before use.
        /// </summary>
        private XForm _XForm = new XForm();
        private WebLookup _WebLookup;
        private WebCellsPanel _WebCellsPanel;
        private WebBTNS _WebBTNS = new WebBTNS();

        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public WebPanels Panels { get; private set; }
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        public void AddPanels(WebPanels oPanels) { Panels = oPanels; }
        public void AddLookUp(WebLookup oWebLookup) { _WebLookup = oWebLookup; }
        public void AddWebForm(XForm oXForm) { _XForm = oXForm; }
        public void AddWxfPanel(WebCellsPanel oWebCellsPanel) { _WebCellsPanel = oWebCellsPanel; }
        public void AddToolBar(WebBTNS oWebBTNS) { _WebBTNS = oWebBTNS; }

        /// <summary>Reads the posted value of each field of the form, of the lookup and of its field select.</summary>
        public void OnInit(HttpContext oHttpContext)
        {
            // Every field's Text is replaced by its posted value, or "" when not posted. The form
            // must therefore be added before OnInit.
            foreach (AComponent oComponent in _XForm.Objects)
            {
                oComponent.Text = ZZGeneral.XRequest(oComponent.Name);
            }
            if (_WebLookup == null)
            {
                return;
            }
            _WebLookup.Text = ZZGeneral.XRequest("Txt_Quick_Lookup");
            _WebLookup.XWebOption.Text = ZZGeneral.XRequest(_WebLookup.XWebOption.Name);
        }

        public void Render(HtmlTextWriter oTextWriter)
        {
            // Captions are loaded again from the database on each render.
            ZZCaptions oCaptions = new ZZCaptions { DbName = DbName };
            oCaptions.LoadCaption();
            string cTitle = HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + UID_CODE));
            StringBuilder oHtml = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + cTitle + "</title><style>" + STYLE
                + "</style><script>" + SCRIPT + "</script></head><body><form method=\"post\">");

            // These two values go into the status before the hidden fields are written from it.
            WindowsStatus["ZZLiveBlock"] = ZZLiveBlock;
            WindowsStatus["LOGON_LANG"] = LOGON_LANG;
            foreach (string cField in XStatus.FIELDS)
            {
                // The ZZEvent fields are always written empty; go() fills them just before it
                // submits.
                oHtml.Append("<input type=\"hidden\" name=\"" + cField + "\" value=\"" + HttpUtility.HtmlAttributeEncode(cField.StartsWith("ZZEvent") ? "" : WindowsStatus[cField]) + "\">");
            }

            // The tab link shows page 1 of the list. With no list the name passed is empty.
            oHtml.Append("<div class=\"tab\"><a href=\"#\" onclick=\"page('" + (_WebCellsPanel == null ? "" : _WebCellsPanel.Name) + "',1);return false\">" + cTitle + "</a></div><div class=\"bar\">");
            // While editing (ADDNEW or UPDATE) only SAVE and CANCEL are enabled; otherwise every
            // button but those two is enabled.
            bool bEditing = VIEW_STATUS_CODE == "ADDNEW" || VIEW_STATUS_CODE == "UPDATE";
            foreach (VContexts oButton in _WebBTNS)
            {
                oHtml.Append("<button type=\"button\" id=\"btn_" + oButton["EVENT_ARGS"] + oButton["EVENT_STATUS"] + "\" onclick=\"go('" + oButton["EVENT_ARGS"] + "','" + oButton["EVENT_STATUS"] + "')\""
                    + (bEditing == (oButton["EVENT_ARGS"] == "SAVE" || oButton["EVENT_ARGS"] == "CANCEL") ? "" : " disabled") + ">"
                    + HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, oButton["LABEL_ID"])) + "</button> ");
            }
            oHtml.Append("</div>");

            if (_WebLookup != null)
            {
                // The lookup's field select is editable unless its status is HIDDEN. The button
                // posts LOOKUP with status VIEW.
                oHtml.Append("<div class=\"lookup\"><input name=\"Txt_Quick_Lookup\" value=\"" + HttpUtility.HtmlAttributeEncode(_WebLookup.Text) + "\"> "
                    + _WebLookup.XWebOption.Html(_WebLookup.XWebOption.STATUS_CODE != "HIDDEN", "")
                    + " <button type=\"button\" onclick=\"go('LOOKUP','VIEW')\">" + HttpUtility.HtmlEncode(oCaptions.Caption("btn_Lookup")) + "</button></div>");
            }

            if (Exceptions.Count > 0)
            {
                // Each error line shows the caption of the field's label, the caption of its
                // Logistic code, then Refx, all HTML-encoded together.
                oHtml.Append("<ul class=\"err\">" + string.Concat(Exceptions.Select(e => "<li>" + HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + e.Name)
                    + ": " + oCaptions.Caption(UID_CODE, e.Logistic) + " " + e.Refx) + "</li>")) + "</ul>");
            }

            oHtml.Append("<div class=\"xf\">");
            StringBuilder oRows = new StringBuilder();
            // Fields are placed by Index. A hidden field gets no table cell, but a hidden
            // WebOption or WebHideBox still writes its non-editable HTML.
            foreach (AComponent oComponent in _XForm.Objects.OrderBy(o => o.Index))
            {
                if (oComponent.STATUS_CODE == "HIDDEN")
                {
                    if (oComponent is WebOption || oComponent is WebHideBox)
                    {
                        oHtml.Append(oComponent.Html(false, ""));
                    }
                    continue;
                }
                // Fields listed in the form's Depends post "XDEPEND:name" on change, which Process
                // passes to OnUserDef("XDEPEND", name).
                string cEvents = (oComponent.OnBlurEvents != "" ? " onblur=\"" + oComponent.OnBlurEvents + "\"" : "")
                    + (_XForm.Depends.Contains(oComponent.Name) ? " onchange=\"go('XDEPEND:" + oComponent.Name + "')\"" : "");
                // NEW_LINE starts a new table row, and whether the field is editable depends on
                // the view status.
                oRows.Append((oComponent.NEW_LINE ? "</tr><tr>" : "") + "<th>" + HttpUtility.HtmlEncode(oComponent.Caption) + "</th><td>" + oComponent.Html(oComponent.IsEditable(VIEW_STATUS_CODE), cEvents) + "</td>");
            }
            // The AuthObjects captions come after all ordered fields and are never editable.
            foreach (WebCaption oCaption in _XForm.AuthObjects)
            {
                oRows.Append((oCaption.NEW_LINE ? "</tr><tr>" : "") + "<th>" + HttpUtility.HtmlEncode(oCaption.Caption) + "</th><td>" + oCaption.Html(false, "") + "</td>");
            }
            oHtml.Append("<table><tr>" + oRows + "</tr></table></div>");

            // The list appears only when one was added, and its Process must already have run.
            if (_WebCellsPanel != null)
            {
                oHtml.Append(_WebCellsPanel.Html(oCaptions));
            }
            oTextWriter.Write(oHtml.Append("</form></body></html>").ToString());
        }
    }
}
