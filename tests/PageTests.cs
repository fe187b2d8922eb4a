/*
 * Serves UID02180A through UID02180AUI end to end. Page builds an HttpContext from a query string,
 * attaches the test's session, runs OnInit, Process and Render, and returns the HTML. Assertions
 * match fragments of that HTML and check the database through Rows and Exec. Each of those opens
 * its own short transaction and sees only committed data. The event travels as ZZEventArgs, the
 * form mode as ZZVIEW_STATUS_CODE and ZZEventStatus, field values under Txt_ZNREQTBM_ names, and
 * the user as ZZLiveBlock.
 */
namespace Ixlelin.Tests
{
    using Dot.StreamObject;
    using Ixlelin.Framework.UI;
    using Ixlelin.Framework.Util;
    using Ixlelin.UserPanel;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using Xunit;

    /// <summary>UID02180A as PageHandler serves it, one session a test, each test on a fresh database.</summary>
    public class PageTests
    {
        /// <summary>
        /// ADMIN is passed as a request value naming the live block. NAME01 is the opening of the
        /// name field's tag, which tests extend with value and attribute text.
        /// </summary>
        private const string R1 = "RQ0000000001", R2 = "RQ0000000002", R3 = "RQ0000000003";
        private const string ADMIN = "ZZLiveBlock=ADMIN", NAME01 = "name=\"Txt_ZNREQTBM_REQ_NAME01\"";
        /// <summary>
        /// Reused by every Page call within a test, so session state carries from one request to
        /// the next; the ACTIVETAB lookup test depends on this.
        /// </summary>
        private readonly HttpSessionStateContainer session = new HttpSessionStateContainer("id", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

        static PageTests()
        {
            // Mono: the first HttpRequest swaps ConfigurationManager to a web.config lookup (WebConfigurationManager.Init)
            // that throws outside a hosted site, for every later test too; put the test config back.
            const BindingFlags STATIC = BindingFlags.NonPublic | BindingFlags.Static;
            // Read before the throwaway request is built, so the object put back is the test
            // configuration and not the swapped one.
            object own = typeof(ConfigurationManager).GetField("configSystem", STATIC).GetValue(null);
            // Built only for its side effect on the configuration system.
            new HttpRequest("x", "http://localhost/x", "");
            typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", STATIC).Invoke(null, new[] { own });
        }

        public PageTests() { Db.Fresh(); }

        /// <summary>One request; values are "NAME=value" pairs, URL-encoded here.</summary>
        private string Page(params string[] values)
        {
            // Encodes only what follows the first "=", so names stay raw and Base64 padding in a
            // value is escaped. For example, "Txt_X=9:05" becomes "Txt_X=9%3a05".
            string query = string.Join("&", values.Select(v => { int i = v.IndexOf('='); return v.Substring(0, i + 1) + HttpUtility.UrlEncode(v.Substring(i + 1)); }));
            StringWriter writer = new StringWriter();
            // The response writes into writer, which is what Page returns.
            HttpContext ctx = new HttpContext(new HttpRequest("UID02180A.aspx", "http://localhost/UID02180A.aspx", query), new HttpResponse(writer));
            SessionStateUtility.AddHttpSessionStateToContext(ctx, session);
            // Set for the request and cleared afterwards, so code reading the ambient context sees
            // this request and nothing carries over to the next test.
            HttpContext.Current = ctx;
            // A new page object for each request; state between requests lives only in the query
            // values and the session.
            UID02180AUI action = new UID02180AUI();
            action.OnInit(ctx);
            action.Process();
            action.Render(new HtmlTextWriter(ctx.Response.Output));
            HttpContext.Current = null;
            return writer.ToString();
        }

        private static List<VContexts> Rows(string sql, params object[] args)
        {
            StreamContext oTrans = Db.Trans();
            // Opens its own transaction and closes it even when the query throws.
            try { return oTrans.Query(sql, args); } finally { oTrans.Close(); }
        }

        private static void Exec(string sql, params object[] args)
        {
            StreamContext oTrans = Db.Trans();
            oTrans.Execute(sql, args);
            // Committed before closing so the next Page call sees the change.
            oTrans.Commit();
            oTrans.Close();
        }

        private static VContexts Row(string code) { return Rows("SELECT * FROM ZNREQTBM WHERE REQ_CODE=@p0", code).SingleOrDefault(); }

        private static int Count() { return Rows("SELECT COUNT(*) AS N FROM ZNREQTBM")[0].getInteger("N"); }

        /// <summary>
        /// The read-only request-number input. Matching its value tells which request the form
        /// shows.
        /// </summary>
        private static string Code(string code) { return "name=\"Txt_ZNREQTBM_REQ_CODE\" value=\"" + code + "\""; }

        /// <summary>
        /// The list row marked current. Its onclick posts PICKUP with the same Base64 token Search
        /// stores in PK_DATA.
        /// </summary>
        private static string Cur(string code) { return "<tr class=\"cur\" onclick=\"go('PICKUP','VIEW','" + ZZGeneral.Base64Encoder("REQ_CODE=" + code) + "')\"><td>" + code + "</td>"; }

        /// <summary>
        /// Codes from list cells in page order. The form shows its code in an input, not a cell, so
        /// it is not counted.
        /// </summary>
        private static string[] Listed(string html) { return Regex.Matches(html, "<td>(RQ\\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray(); }

        [Fact]
        public void First_visit_shows_captions_toolbar_lookup_the_first_request_and_the_list()
        {
            // A bare visit as ADMIN opens the first request in view mode.
            string cHtml = Page(ADMIN);
            Assert.Contains("<title>Scheduled task request</title>", cHtml);
            Assert.Contains("<th>Request No.</th><td><input " + Code(R1) + " maxlength=\"12\" readonly>", cHtml);
            Assert.DoesNotContain("lbl_", cHtml);
            foreach (string cButton in new[] { "New", "Edit", "Delete", "First", "Prev", "Next", "Last" })
            {
                Assert.Contains("')\">" + cButton + "</button>", cHtml);
            }
            // Save is disabled while viewing, since there is nothing to save.
            Assert.Contains("onclick=\"go('SAVE','VIEW')\" disabled>Save</button>", cHtml);
            // The quick lookup starts empty and searches any column.
            Assert.Contains("<input name=\"Txt_Quick_Lookup\" value=\"\"> <input type=\"hidden\" name=\"Txt_Quick_Field\" value=\"ZZLOOKUP_ANY_COLUMN\">", cHtml);
            Assert.Contains(">Look up</button>", cHtml);
            Assert.Contains(Cur(R1), cHtml);
            Assert.Equal(new[] { R1, R2, R3 }, Listed(cHtml));
        }

        [Fact]
        public void New_then_Save_adds_the_request_and_an_invalid_time_keeps_the_form_open()
        {
            // SAVE in ADDNEW mode returns to viewing the new RQ0000000004. The time is normalised
            // to 09:05, ticked options are stored as "1", and the unposted START_OPT02 as "0".
            string cHtml = Page(ADMIN, "ZZEventArgs=SAVE", "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_UID_CODE=UID02180A",
                "Txt_ZNREQTBM_REQ_NAME01=Weekly mail", "Txt_ZNREQTBM_START_TIME=9:05", "Txt_ZNREQTBM_START_CLASS=W",
                "Txt_ZNREQTBM_START_OPT01=True", "Txt_ZNREQTBM_START_OPT03=True");
            Assert.DoesNotContain("<ul class=\"err\">", cHtml);
            Assert.Contains(Code("RQ0000000004"), cHtml);
            Assert.Contains("name=\"Txt_ZNREQTBM_START_TIME\" value=\"09:05\" maxlength=\"5\" readonly>", cHtml);
            Assert.Contains(Cur("RQ0000000004"), cHtml);
            VContexts oRow = Row("RQ0000000004");
            Assert.Equal(("Weekly mail", "09:05", "W", "1", "0", "1", "ADMIN"),
                (oRow["REQ_NAME01"], oRow["START_TIME"], oRow["START_CLASS"], oRow["START_OPT01"], oRow["START_OPT02"], oRow["START_OPT03"], oRow["ZADD_USER"]));

            // An invalid time shows the error list and keeps the form editable with the typed
            // values. Count and LAST_NO both stay at 4.
            cHtml = Page(ADMIN, "ZZEventArgs=SAVE", "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_NAME01=Late job", "Txt_ZNREQTBM_START_TIME=25:00");
            Assert.Contains("<ul class=\"err\"><li>Start time: Invalid 25:00</li></ul>", cHtml);
            Assert.Contains("name=\"Txt_ZNREQTBM_START_TIME\" value=\"25:00\" maxlength=\"5\">", cHtml);
            Assert.Contains(NAME01 + " value=\"Late job\" maxlength=\"40\">", cHtml);
            Assert.Equal(4, Count());
            Assert.Equal("4", Rows("SELECT LAST_NO FROM ZZHDKEYM WHERE PREFIX_CODE='UID02180A'")[0]["LAST_NO"]);

            // Without its counter row, numbering fails. The page reports this under the screen
            // caption rather than throwing, and no row is added.
            Exec("DELETE FROM ZZHDKEYM WHERE PREFIX_CODE='UID02180A'");
            cHtml = Page(ADMIN, "ZZEventArgs=SAVE", "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_NAME01=Late job", "Txt_ZNREQTBM_START_TIME=09:00");
            Assert.Contains("<ul class=\"err\"><li>Scheduled task request: Error ", cHtml);
            Assert.Equal(4, Count());
        }

        [Fact]
        public void Edit_opens_the_fields_Save_stores_the_change_and_Delete_shows_the_next()
        {
            // An empty event with ZZEventStatus UPDATE opens R2 for editing except its code. The
            // hidden mode field carries UPDATE into the next post.
            string cHtml = Page(ADMIN, "ZZEventArgs=", "ZZEventStatus=UPDATE", "Txt_ZNREQTBM_REQ_CODE=" + R2);
            Assert.Contains(NAME01 + " value=\"Month closing\" maxlength=\"40\">", cHtml);
            Assert.Contains("<input " + Code(R2) + " maxlength=\"12\" readonly>", cHtml);
            Assert.Contains("name=\"ZZVIEW_STATUS_CODE\" value=\"UPDATE\"", cHtml);

            // Saving in UPDATE mode stores the name, returns the form to read-only, and keeps
            // ZADD_USER as it was.
            cHtml = Page(ADMIN, "ZZEventArgs=SAVE", "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_CODE=" + R2,
                "Txt_ZNREQTBM_UID_CODE=UID02180A", "Txt_ZNREQTBM_REQ_NAME01=Year closing", "Txt_ZNREQTBM_START_TIME=23:30", "Txt_ZNREQTBM_START_CLASS=M");
            Assert.DoesNotContain("<ul class=\"err\">", cHtml);
            Assert.Contains(NAME01 + " value=\"Year closing\" maxlength=\"40\" readonly>", cHtml);
            VContexts oRow = Row(R2);
            Assert.Equal(("Year closing", "ADMIN", "ADMIN"), (oRow["REQ_NAME01"], oRow["ZCHG_USER"], oRow["ZADD_USER"]));

            // After deletion the form moves to the following row, R3, and the list drops R2.
            cHtml = Page(ADMIN, "ZZEventArgs=DELETE", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_CODE=" + R2);
            Assert.Null(Row(R2));
            Assert.Contains(Code(R3), cHtml);
            Assert.Equal(new[] { R1, R3 }, Listed(cHtml));
        }

        [Fact]
        public void Next_Prev_at_the_start_and_Cancel()
        {
            // NEXT moves from the code posted in the form field.
            Assert.Contains(Code(R2), Page(ADMIN, "ZZEventArgs=NEXT", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_CODE=" + R1));

            string cHtml = Page(ADMIN, "ZZEventArgs=PREV", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_CODE=" + R1);
            // The message combines the field caption, its text and the code DataBOF, and the form
            // stays on R1.
            Assert.Contains("<ul class=\"err\"><li>Request No.: Already at the first record DataBOF</li></ul>", cHtml);
            Assert.Contains(Code(R1), cHtml);

            // CANCEL discards the typed name, returns to VIEW with the stored value, and writes
            // nothing.
            cHtml = Page(ADMIN, "ZZEventArgs=CANCEL", "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_CODE=" + R1, "Txt_ZNREQTBM_REQ_NAME01=Typed");
            Assert.Contains(NAME01 + " value=\"Nightly backup\" maxlength=\"40\" readonly>", cHtml);
            Assert.Contains("name=\"ZZVIEW_STATUS_CODE\" value=\"VIEW\"", cHtml);
            Assert.Equal("Nightly backup", Row(R1)["REQ_NAME01"]);
        }

        [Fact]
        public void Lookup_filters_the_list_and_ActiveTab_brings_it_back()
        {
            // Any-column lookup narrows both the form and the list to R3.
            string cHtml = Page(ADMIN, "ZZEventArgs=LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Lookup=Sales report", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN");
            Assert.Contains(Code(R3), cHtml);
            Assert.Equal(new[] { R3 }, Listed(cHtml));

            // No lookup text is posted here, yet the lookup and the filtered list come back,
            // carried over from the previous request through the shared session.
            cHtml = Page(ADMIN, "ZZEventArgs=ACTIVETAB", "ZZEventStatus=VIEW");
            Assert.Contains("<input name=\"Txt_Quick_Lookup\" value=\"Sales report\">", cHtml);
            Assert.Contains(Code(R3), cHtml);
            Assert.Equal(new[] { R3 }, Listed(cHtml));
        }

        [Fact]
        public void Pickup_shows_the_row_and_the_pager_shows_page_two()
        {
            // PICKUP reads its Base64 token from ZZEventOpts.
            Assert.Contains(Code(R2), Page(ADMIN, "ZZEventArgs=PICKUP", "ZZEventStatus=VIEW", "ZZEventOpts=" + ZZGeneral.Base64Encoder("REQ_CODE=" + R2)));

            // Seventeen more rows make twenty. Right 50 keeps them visible to ADMIN, as the seed
            // rows are.
            for (int i = 4; i <= 20; i++)
            {
                Exec("INSERT INTO ZNREQTBM (REQ_CODE, REQ_NAME01, ZSECURITY_RIGHT) VALUES (@p0, @p1, 50)", "RQ" + i.ToString("0000000000"), "Job " + i);
            }
            string cHtml = Page(ADMIN, "ZZEventArgs=ACTIVETAB", "ZZEventStatus=VIEW", "Wxf_Page=2");
            // Page 2 holds RQ0000000016 to RQ0000000020, so the page size here is 15 and the last
            // page has 5 rows.
            Assert.Equal(Enumerable.Range(16, 5).Select(i => "RQ" + i.ToString("0000000000")), Listed(cHtml));
            // The pager echoes the page in a hidden field and shows the current number in bold.
            Assert.Contains("name=\"Wxf_Page\" value=\"2\">", cHtml);
            Assert.Contains("<b>2</b>", cHtml);
        }

        [Fact]
        public void Start_class_change_redraws_the_options_and_keeps_the_entered_values()
        {
            // XDEPEND:<field> redraws the form after START_CLASS changes, in ADDNEW mode and
            // without saving. The same post is reused with three class values.
            string[] post = { ADMIN, "ZZEventArgs=XDEPEND:Txt_ZNREQTBM_START_CLASS", "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventStatus=ADDNEW", "Txt_ZNREQTBM_REQ_NAME01=Draft", "Txt_ZNREQTBM_START_OPT13=15" };
            string cHtml = Page(post.Concat(new[] { "Txt_ZNREQTBM_START_CLASS=M" }).ToArray());
            // The monthly class shows the twelve month options, and the typed day 15 is kept.
            foreach (string cMonth in new[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" })
            {
                Assert.Contains("<th>" + cMonth + "</th>", cHtml);
            }
            Assert.Contains("<th>Day of month</th><td><input name=\"Txt_ZNREQTBM_START_OPT13\" value=\"15\" maxlength=\"2\">", cHtml);
            Assert.Contains(NAME01 + " value=\"Draft\" maxlength=\"40\">", cHtml);
            Assert.Contains("<option value=\"M\" selected>Monthly</option>", cHtml);
            Assert.DoesNotContain("<ul class=\"err\">", cHtml);

            // Class E shows the expression text area.
            cHtml = Page(post.Concat(new[] { "Txt_ZNREQTBM_START_CLASS=E" }).ToArray());
            Assert.Contains("<th>Expression</th><td><textarea name=\"Txt_ZNREQTBM_START_OPT15\">", cHtml);

            // Class N shows neither the day options nor the expression, and the count of 3 shows
            // that none of the redraws saved.
            cHtml = Page(post.Concat(new[] { "Txt_ZNREQTBM_START_CLASS=N" }).ToArray());
            Assert.DoesNotContain("name=\"Txt_ZNREQTBM_START_OPT01\"", cHtml);
            Assert.DoesNotContain("name=\"Txt_ZNREQTBM_START_OPT15\"", cHtml);
            Assert.Equal(3, Count());
        }

        [Fact]
        public void Link_on_a_first_visit_shows_that_request()
        {
            // An lnk_ value with no event opens the named request straight away.
            Assert.Contains(Code(R2), Page(ADMIN, "lnk_ZNREQTBM_REQ_CODE=" + R2));
        }

        [Fact]
        public void Guest_views_may_not_add_and_sees_no_security_fields()
        {
            // GUEST can view R1, but the Added by and Department rows are left out, while ADMIN
            // sees them with the stored stamps.
            string cHtml = Page("ZZLiveBlock=GUEST");
            Assert.Contains(Code(R1), cHtml);
            Assert.DoesNotContain("<th>Added by</th>", cHtml);
            Assert.DoesNotContain("<th>Department</th>", cHtml);
            string cAdmin = Page(ADMIN);
            Assert.Contains("<th>Added by</th><td><span>ADMIN</span></td>", cAdmin);
            Assert.Contains("<th>Department</th><td><span>HQ</span></td>", cAdmin);

            // A guest save reports the missing add right under the screen caption and adds
            // nothing.
            cHtml = Page("ZZLiveBlock=GUEST", "ZZEventArgs=SAVE", "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventStatus=VIEW", "Txt_ZNREQTBM_REQ_NAME01=Guest job");
            Assert.Contains("<li>Scheduled task request: No right to add </li>", cHtml);
            Assert.Equal(3, Count());
        }

        [Fact]
        public void Custom_fields_show_on_the_form()
        {
            // Two custom field definitions for UID02180A. X1, type L, renders as a checkbox
            // captioned Urgent; D1, type D, renders as an input with title and placeholder. Each
            // is named Txt_CDF_ plus its code.
            const string CDF = "INSERT INTO ZZCDFM VALUES ('UID02180A', @p0, @p1, @p2, '', @p3, 0, 'ADDNEW,UPDATE', 'True', @p4)";
            Exec(CDF, "X1", "L", "Urgent", 1, 200000);
            Exec(CDF, "D1", "D", "Due", 10, 200001);
            string cHtml = Page(ADMIN);
            Assert.Contains("<th>Urgent</th><td><input type=\"checkbox\" name=\"Txt_CDF_X1\" value=\"True\"", cHtml);
            Assert.Matches("<th>Due</th><td><input title=\"[^\"]*\" placeholder=\"[^\"]*\" name=\"Txt_CDF_D1\"", cHtml);
        }

        /// <summary>
        /// Replaces each hook with a call recorder, so the test sees which hook Process picks for a
        /// given ZZEventArgs.
        /// </summary>
        private class Recorder : BaseAction
        {
            public readonly List<string> Calls = new List<string>();
            public override void OnRetrieve(string cDefined_Code) { Calls.Add("Retrieve " + cDefined_Code); }
            public override void OnDefault() { Calls.Add("Default"); }
            public override void OnAddNew() { Calls.Add("AddNew"); }
            public override void OnUpdate() { Calls.Add("Update"); }
            public override void OnDelete() { Calls.Add("Delete"); }
            public override void OnUserDef(string cAction_Code, string cDefined_Code) { Calls.Add("UserDef " + cAction_Code + "|" + cDefined_Code); }
        }

        /// <summary>
        /// SAVE while the mode is VIEW calls no hook. The unknown code XREF reaches OnUserDef with
        /// an empty defined code, and DEFAULT calls OnDefault.
        /// </summary>
        [Theory]
        [InlineData("SAVE", "VIEW", "")]
        [InlineData("XREF", "", "UserDef XREF|")]
        [InlineData("DEFAULT", "", "Default")]
        public void Process_dispatches_on_ZZEventArgs(string args, string status, string call)
        {
            Recorder oRow = new Recorder { ZZEventArgs = args, ZZVIEW_STATUS_CODE = status };
            oRow.Process();
            Assert.Equal(call, string.Join(";", oRow.Calls));
        }
    }
}
