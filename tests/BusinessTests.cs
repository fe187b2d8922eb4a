namespace Ixlelin.Tests
{
    using Dot.StreamObject;
    using Ixlelin.Framework.Business;
    using Ixlelin.Framework.Util;
    using Ixlelin.UserPanel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;

    /// <summary>
    /// UID02180AM as the controller joins it, each test on a fresh database (made by the constructor, closed by Dispose).
    /// </summary>
    public class BusinessTests : IDisposable
    {
        private const string R1 = "RQ0000000001", R2 = "RQ0000000002", R3 = "RQ0000000003";
        private readonly StreamContext t;

        public BusinessTests()
        {
            Db.Fresh();
            t = Db.Trans();
        }

        public void Dispose() { t.Close(); }

        private UID02180AM Logic(string user = "ADMIN")
        {
            UID02180AM m = new UID02180AM { Trans = t, ZZLOGON_ID = user, ZZLiveBlock = user };
            m.Initialize();
            return m;
        }

        private static XEventArgs Ev(string code) { return new XEventArgs { UDEF_CODE = code }; }

        private static string Errs(UID02180AE e) { return string.Join(",", e.Exceptions.Select(x => x.Name + " " + x.Logistic)); }

        private VContexts Row(string code)
        {
            return t.Query("SELECT * FROM ZNREQTBM WHERE REQ_CODE=@p0", code).SingleOrDefault();
        }

        private int Count() { return t.Query("SELECT COUNT(*) AS N FROM ZNREQTBM")[0].getInteger("N"); }

        [Fact]
        public void Retrieves_walks_rows_in_code_order_and_reports_the_ends()
        {
            UID02180AM m = Logic();
            UID02180AE e = new UID02180AE();
            List<string> seen = new List<string>();
            foreach (string c in new[] { "FIRST", "NEXT", "NEXT", "PREV", "LAST" }) { m.Retrieves(Ev(c), e); seen.Add(e.REQ_CODE); }
            Assert.Equal(new[] { R1, R2, R3, R2, R3 }, seen);
            Assert.Empty(e.Exceptions);
            Assert.Equal("Verified", e.DATA_STATUS_CODE);

            m.Retrieves(Ev("NEXT"), e);
            Assert.Equal("REQ_CODE DataEOF", Errs(e));
            Assert.Equal(R3, e.REQ_CODE);

            e = m.Retrieves(Ev("PREV"), m.Retrieves(Ev("FIRST"), new UID02180AE()));
            Assert.Equal("REQ_CODE DataBOF", Errs(e));

            t.Execute("DELETE FROM ZNREQTBM");
            Assert.Equal("REQ_CODE DataBlank", Errs(m.Retrieves(Ev("FIRST"), new UID02180AE())));
        }

        [Fact]
        public void Retrieves_honours_ZZOrderByAsc_NO()
        {
            t.Execute("UPDATE ZZSETTGM SET SET_VALUE='NO' WHERE SET_CODE='ZZOrderByAsc'");
            UID02180AM m = Logic();
            UID02180AE e = m.Retrieves(Ev("FIRST"), new UID02180AE());
            Assert.Equal(R3, e.REQ_CODE);
            Assert.Equal(R2, m.Retrieves(Ev("NEXT"), e).REQ_CODE);
        }

        [Fact]
        public void Retrieves_loads_the_given_code_and_CANCEL_loads_the_first()
        {
            UID02180AM m = Logic();
            UID02180AE e = m.Retrieves(Ev(""), new UID02180AE { REQ_CODE = R2 });
            Assert.Equal(("Month closing", "M", 28, true, "2026-01-05 08:05:00", "HQ"),
                (e.REQ_NAME01, e.START_CLASS, e.START_OPT13, e.START_OPT12, e.UZADD_DATE, e.USECURITY_CODE1));
            Assert.Equal(R1, m.Retrieves(Ev("CANCEL"), e).REQ_CODE);
        }

        [Fact]
        public void Lookup_finds_by_one_column_or_any_column()
        {
            UID02180AM m = Logic();
            XEventArgs a = Ev("LOOKUP");
            a.Data["LOOKUP_DATA"] = "closing";
            a.Data["LOOKUP_COLUMN_NAME"] = "ZNREQTBM.REQ_NAME01";
            Assert.Equal(R2, m.Retrieves(a, new UID02180AE()).REQ_CODE);

            a.Data["LOOKUP_DATA"] = "Sales report";
            a.Data["LOOKUP_COLUMN_NAME"] = ";ZNREQTBM.REQ_CODE;ZNREQTBM.REQ_NAME01;ZNREQTBM.REQ_NAME02";
            UID02180AE e = m.Retrieves(a, new UID02180AE());
            Assert.Equal(R3, e.REQ_CODE);
            Assert.Empty(e.Exceptions);
        }

        [Fact]
        public void AddNew_numbers_formats_and_stamps_the_row()
        {
            UID02180AM m = Logic();
            UID02180AE a = m.AddNew(new UID02180AE { UID_CODE = "UID02180A", REQ_NAME01 = "A", START_TIME = "9:05", REQ_USER = "GUEST" });
            UID02180AE b = m.AddNew(new UID02180AE { REQ_NAME01 = "B" });
            Assert.Equal("", Errs(a) + Errs(b));
            Assert.Equal(("RQ0000000004", "RQ0000000005", "Verified"), (a.REQ_CODE, b.REQ_CODE, a.DATA_STATUS_CODE));

            VContexts r = Row(a.REQ_CODE);
            Assert.Equal(("09:05", "00:00", "A", "GUEST"), (r["START_TIME"], Row(b.REQ_CODE)["START_TIME"], r["REQ_NAME01"], r["REQ_USER"]));
            Assert.Equal(("ADMIN", "HQ", "ADMIN", 50), (r["ZADD_USER"], r["ZSECURITY_CODE1"], r["ZSECURITY_CODE2"], r.getInteger("ZSECURITY_RIGHT")));
            Assert.InRange(DateTime.Parse(r["ZADD_DATE"]), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
            Assert.Equal(r["ZADD_DATE"], a.UZADD_DATE);
        }

        [Fact]
        public void AddNew_throws_on_invalid_time_or_day_of_month()
        {
            UID02180AM m = Logic();
            LogisticException x = Assert.Throws<LogisticException>(() => m.AddNew(new UID02180AE { START_TIME = "25:00" }));
            Assert.Equal(("START_TIME", "Invalid"), (x.Name, x.Logistic));
            x = Assert.Throws<LogisticException>(() => m.AddNew(new UID02180AE { START_CLASS = "M", START_OPT13 = 32 }));
            Assert.Equal(("DayOfMonth", "Invalid"), (x.Name, x.Logistic));
            Assert.Equal(3, Count());
        }

        [Fact]
        public void AddNew_rejects_unknown_program_or_user_and_saves_nothing()
        {
            UID02180AM m = Logic();
            Assert.Equal("UID_CODE DataNotFd", Errs(m.AddNew(new UID02180AE { UID_CODE = "UID99999X" })));
            Assert.Equal("REQ_USER DataNotFd", Errs(m.AddNew(new UID02180AE { REQ_USER = "NOBODY" })));
            Assert.Equal(3, Count());
            Assert.Equal("3", t.Query("SELECT LAST_NO FROM ZZHDKEYM WHERE PREFIX_CODE='UID02180A'")[0]["LAST_NO"]);
        }

        [Fact]
        public void Update_saves_the_change_and_stamps_it()
        {
            UID02180AM m = Logic();
            UID02180AE e = m.Retrieves(Ev("FIRST"), new UID02180AE());
            e.REQ_NAME01 = "Weekly backup";
            Assert.Empty(m.Update(e).Exceptions);
            t.Commit();

            VContexts r = Row(R1);
            Assert.Equal(("Weekly backup", "ADMIN", "02:00", "ADMIN"), (r["REQ_NAME01"], r["ZCHG_USER"], r["START_TIME"], r["ZADD_USER"]));
            Assert.InRange(DateTime.Parse(r["ZCHG_DATE"]), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void Update_reports_missing_or_unknown_code()
        {
            UID02180AM m = Logic();
            Assert.Equal("REQ_CODE DataMiss", Errs(m.Update(new UID02180AE())));
            Assert.Equal("REQ_CODE DataNotFd", Errs(m.Update(new UID02180AE { REQ_CODE = "RQ0000000099" })));
        }

        [Fact]
        public void Delete_removes_the_row_or_reports_an_unknown_code()
        {
            UID02180AM m = Logic();
            Assert.Empty(m.Delete(new UID02180AE { REQ_CODE = R2 }).Exceptions);
            Assert.Null(Row(R2));
            Assert.Equal(2, Count());
            Assert.Equal("REQ_CODE DataNotFd", Errs(m.Delete(new UID02180AE { REQ_CODE = "RQ0000000099" })));
        }

        [Fact]
        public void Default_fills_configured_columns_and_keeps_the_others()
        {
            t.Execute("INSERT INTO ZZDEFLTM VALUES ('UID02180A', 'REQ_NAME01', 'New request')");
            UID02180AE e = Logic().Default(new UID02180AE { REQ_URL = "x" });
            Assert.Equal(("New request", "x", "W", "N"), (e.REQ_NAME01, e.REQ_URL, e.START_CLASS, e.REQ_STATUS));
        }

        [Fact]
        public void Search_lists_matching_rows_with_their_PK_DATA()
        {
            XEventArgs a = Ev("");
            a.Data["T1"] = "ZNREQTBM.REQ_NAME01";
            a.Data["V1"] = "backup";
            System.Data.DataTable tb = Logic().Search(a, new UID02180AE()).Wxf.Table;
            Assert.Single(tb.Rows);
            Assert.Equal(R1, tb.Rows[0]["REQ_CODE"]);
            Assert.Equal(ZZGeneral.Base64Encoder("REQ_CODE=" + R1), tb.Rows[0]["PK_DATA"]);
        }

        [Fact]
        public void Guest_may_not_add_update_or_delete()
        {
            UID02180AM m = Logic("GUEST");
            Assert.Equal("UID02180A NotAddnewRight", Errs(m.AddNew(new UID02180AE())));
            Assert.Equal("UID02180A NotUpdateRight", Errs(m.Update(new UID02180AE { REQ_CODE = R1 })));
            Assert.Equal("UID02180A NotDeleteRight", Errs(m.Delete(new UID02180AE { REQ_CODE = R1 })));
            Assert.Equal(3, Count());
        }

        [Fact]
        public void User_without_access_may_not_retrieve_or_search()
        {
            UID02180AM m = Logic("NOBODY");
            UID02180AE e = m.Retrieves(Ev("FIRST"), new UID02180AE());
            Assert.Equal(("UID02180A NotAccessRight", ""), (Errs(e), e.REQ_CODE));
            Assert.Equal("UID02180A NotAccessRight", Errs(m.Search(Ev(""), new UID02180AE())));
        }

        [Fact]
        public void Rows_above_the_users_security_right_are_out_of_reach()
        {
            t.Execute("UPDATE ZNREQTBM SET ZSECURITY_RIGHT=60 WHERE REQ_CODE=@p0", R2);
            UID02180AM m = Logic();
            Assert.Equal(R3, m.Retrieves(Ev("NEXT"), m.Retrieves(Ev("FIRST"), new UID02180AE())).REQ_CODE);
            Assert.Equal("REQ_CODE DataNotFd", Errs(m.Update(new UID02180AE { REQ_CODE = R2 })));
            Assert.Equal("REQ_CODE DataNotFd", Errs(m.Delete(new UID02180AE { REQ_CODE = R2 })));
            Assert.NotNull(Row(R2));
        }

        [Fact]
        public void Time_rule_edges()
        {
            Assert.False(ZZGeneral.IsTime("24:00"));
            Assert.True(ZZGeneral.IsTime("23:59"));
            Assert.Equal("23:59", ZZGeneral.FormatTime("23:59"));
        }

        [Fact]
        public void Spliter_decodes_a_joined_base64_PK_DATA()
        {
            Spliter s = new Spliter(ZZGeneral.Base64Encoder("REQ_CODE=" + R1) + "|" + ZZGeneral.Base64Encoder("REQ_OPT=a=b")) { DecodeBase64 = true };
            s.Split();
            Assert.Equal((R1, "a=b"), (s["REQ_CODE"], s["REQ_OPT"]));
        }

        [Fact]
        public void Condition_with_an_empty_group_adds_nothing()
        {
            Condition c = new Condition(typeof(Ixlelin.Entity.ZNREQTBMEntity));
            c.NewCondition();
            Assert.Equal("", c.ToSql(new List<object>()));
            c.Equals("REQ_CODE", R1);
            Assert.Equal("(\"REQ_CODE\" = @p0)", c.ToSql(new List<object>()));
        }
    }
}
