/*
 * Drives the UID02180AM business object directly against a fresh database, with no page in
 * between, and counts on the three seed requests R1 to R3 that the schema file inserts. The
 * constructor rebuilds the database and opens one writeable transaction. Logic and the query
 * helpers share that transaction, so a test reads its own uncommitted writes. Most outcomes are
 * read from the entity's Exceptions list, which Errs flattens into "Name Logistic" text. The
 * invalid time and day-of-month checks throw LogisticException instead.
 */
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
        /// <summary>
        /// Seed codes from schema.sql. New rows continue at RQ0000000004 because the ZZHDKEYM
        /// counter for UID02180A starts with LAST_NO 3, as
        /// AddNew_rejects_unknown_program_or_user_and_saves_nothing checks.
        /// </summary>
        private const string R1 = "RQ0000000001", R2 = "RQ0000000002", R3 = "RQ0000000003";
        /// <summary>
        /// Shared by every UID02180AM that Logic builds and by Row and Count.
        /// Update_saves_the_change_and_stamps_it commits it explicitly, and Dispose closes it.
        /// </summary>
        private readonly StreamContext _Trans;

        public BusinessTests()
        {
            // Deletes test.db and replays schema.sql, so a test's writes never reach the next
            // test.
            Db.Fresh();
            _Trans = Db.Trans();
        }

        public void Dispose() { _Trans.Close(); }

        /// <summary>
        /// Uses the same name as logon id and as live block, so the rights check and the
        /// ZADD_USER/ZCHG_USER stamps both follow the chosen user. Initialize is called only once
        /// the transaction and both names are set.
        /// </summary>
        private UID02180AM Logic(string user = "ADMIN")
        {
            UID02180AM oLogic = new UID02180AM { Trans = _Trans, ZZLOGON_ID = user, ZZLiveBlock = user };
            oLogic.Initialize();
            return oLogic;
        }

        /// <summary>
        /// Only UDEF_CODE is set. Retrieves reads it as the move to make: FIRST, NEXT, PREV, LAST,
        /// CANCEL or LOOKUP, or empty to load the code the entity already holds.
        /// </summary>
        private static XEventArgs Ev(string code) { return new XEventArgs { UDEF_CODE = code }; }

        /// <summary>
        /// An empty result means no errors. One error reads like "REQ_CODE DataEOF", and several
        /// are joined with commas.
        /// </summary>
        private static string Errs(UID02180AE oEntity) { return string.Join(",", oEntity.Exceptions.Select(x => x.Name + " " + x.Logistic)); }

        /// <summary>
        /// SingleOrDefault gives null for an absent code, which
        /// Delete_removes_the_row_or_reports_an_unknown_code relies on.
        /// </summary>
        private VContexts Row(string code)
        {
            return _Trans.Query("SELECT * FROM ZNREQTBM WHERE REQ_CODE=@p0", code).SingleOrDefault();
        }

        /// <summary>
        /// Compared with 3 to show that a rejected call left the seed rows untouched.
        /// </summary>
        private int Count() { return _Trans.Query("SELECT COUNT(*) AS N FROM ZNREQTBM")[0].getInteger("N"); }

        [Fact]
        public void Retrieves_walks_rows_in_code_order_and_reports_the_ends()
        {
            UID02180AM oLogic = Logic();
            UID02180AE oEntity = new UID02180AE();
            List<string> oSeen = new List<string>();
            // Each event moves from the code the entity currently holds, so reusing one entity
            // gives R1, R2, R3, back to R2, then jumps to R3.
            foreach (string cEvent in new[] { "FIRST", "NEXT", "NEXT", "PREV", "LAST" })
            {
                oLogic.Retrieves(Ev(cEvent), oEntity);
                oSeen.Add(oEntity.REQ_CODE);
            }
            Assert.Equal(new[] { R1, R2, R3, R2, R3 }, oSeen);
            Assert.Empty(oEntity.Exceptions);
            Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);

            // Stepping past the last row records DataEOF on REQ_CODE but leaves the entity on R3
            // instead of clearing it.
            oLogic.Retrieves(Ev("NEXT"), oEntity);
            Assert.Equal("REQ_CODE DataEOF", Errs(oEntity));
            Assert.Equal(R3, oEntity.REQ_CODE);

            // The inner call puts a fresh entity on R1, so PREV from there reports DataBOF.
            oEntity = oLogic.Retrieves(Ev("PREV"), oLogic.Retrieves(Ev("FIRST"), new UID02180AE()));
            Assert.Equal("REQ_CODE DataBOF", Errs(oEntity));

            // With the table empty, FIRST reports DataBlank rather than returning an empty entity
            // silently.
            _Trans.Execute("DELETE FROM ZNREQTBM");
            Assert.Equal("REQ_CODE DataBlank", Errs(oLogic.Retrieves(Ev("FIRST"), new UID02180AE())));
        }

        [Fact]
        public void Retrieves_honours_ZZOrderByAsc_NO()
        {
            // Changed in the shared transaction before the object is created. With the order
            // descending, FIRST gives R3 and NEXT gives R2.
            _Trans.Execute("UPDATE ZZSETTGM SET SET_VALUE='NO' WHERE SET_CODE='ZZOrderByAsc'");
            UID02180AM oLogic = Logic();
            UID02180AE oEntity = oLogic.Retrieves(Ev("FIRST"), new UID02180AE());
            Assert.Equal(R3, oEntity.REQ_CODE);
            Assert.Equal(R2, oLogic.Retrieves(Ev("NEXT"), oEntity).REQ_CODE);
        }

        [Fact]
        public void Retrieves_loads_the_given_code_and_CANCEL_loads_the_first()
        {
            UID02180AM oLogic = Logic();
            // An empty event loads the row named by REQ_CODE. The tuple checks that text, class,
            // day of month, a flag, the add stamp and the department come back as typed values.
            UID02180AE oEntity = oLogic.Retrieves(Ev(""), new UID02180AE { REQ_CODE = R2 });
            Assert.Equal(("Month closing", "M", 28, true, "2026-01-05 08:05:00", "HQ"),
                (oEntity.REQ_NAME01, oEntity.START_CLASS, oEntity.START_OPT13, oEntity.START_OPT12, oEntity.UZADD_DATE, oEntity.USECURITY_CODE1));
            // CANCEL ignores the current R2 and returns the first row.
            Assert.Equal(R1, oLogic.Retrieves(Ev("CANCEL"), oEntity).REQ_CODE);
        }

        [Fact]
        public void Lookup_finds_by_one_column_or_any_column()
        {
            UID02180AM oLogic = Logic();
            XEventArgs oArgs = Ev("LOOKUP");
            oArgs.Data["LOOKUP_DATA"] = "closing";
            // A single qualified column with a partial text match: "closing" finds R2, whose name
            // is "Month closing".
            oArgs.Data["LOOKUP_COLUMN_NAME"] = "ZNREQTBM.REQ_NAME01";
            Assert.Equal(R2, oLogic.Retrieves(oArgs, new UID02180AE()).REQ_CODE);

            oArgs.Data["LOOKUP_DATA"] = "Sales report";
            // A semicolon-led list searches any of the named columns. "Sales report" matches R3
            // and records no error.
            oArgs.Data["LOOKUP_COLUMN_NAME"] = ";ZNREQTBM.REQ_CODE;ZNREQTBM.REQ_NAME01;ZNREQTBM.REQ_NAME02";
            UID02180AE oEntity = oLogic.Retrieves(oArgs, new UID02180AE());
            Assert.Equal(R3, oEntity.REQ_CODE);
            Assert.Empty(oEntity.Exceptions);
        }

        [Fact]
        public void AddNew_numbers_formats_and_stamps_the_row()
        {
            UID02180AM oLogic = Logic();
            // UID_CODE and REQ_USER are checked against known programs and users. "9:05" is stored
            // padded as "09:05", and the second row, which has no time, gets "00:00".
            UID02180AE oFirst = oLogic.AddNew(new UID02180AE { UID_CODE = "UID02180A", REQ_NAME01 = "A", START_TIME = "9:05", REQ_USER = "GUEST" });
            UID02180AE oSecond = oLogic.AddNew(new UID02180AE { REQ_NAME01 = "B" });
            Assert.Equal("", Errs(oFirst) + Errs(oSecond));
            // Numbering comes from ZZHDKEYM: LAST_NO 3 yields RQ0000000004 and then RQ0000000005.
            Assert.Equal(("RQ0000000004", "RQ0000000005", "Verified"), (oFirst.REQ_CODE, oSecond.REQ_CODE, oFirst.DATA_STATUS_CODE));

            VContexts oRow = Row(oFirst.REQ_CODE);
            Assert.Equal(("09:05", "00:00", "A", "GUEST"), (oRow["START_TIME"], Row(oSecond.REQ_CODE)["START_TIME"], oRow["REQ_NAME01"], oRow["REQ_USER"]));
            // The add stamps come from the logged-on ADMIN, not from the entity: user ADMIN,
            // department HQ, security right 50.
            Assert.Equal(("ADMIN", "HQ", "ADMIN", 50), (oRow["ZADD_USER"], oRow["ZSECURITY_CODE1"], oRow["ZSECURITY_CODE2"], oRow.getInteger("ZSECURITY_RIGHT")));
            Assert.InRange(DateTime.Parse(oRow["ZADD_DATE"]), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
            // The entity receives the stored add date, so UZADD_DATE equals the row's text
            // exactly.
            Assert.Equal(oRow["ZADD_DATE"], oFirst.UZADD_DATE);
        }

        [Fact]
        public void AddNew_throws_on_invalid_time_or_day_of_month()
        {
            UID02180AM oLogic = Logic();
            // Hour 25 throws instead of being added to Exceptions, so the caller must catch it.
            LogisticException oException = Assert.Throws<LogisticException>(() => oLogic.AddNew(new UID02180AE { START_TIME = "25:00" }));
            Assert.Equal(("START_TIME", "Invalid"), (oException.Name, oException.Logistic));
            // A monthly class with day 32 throws DayOfMonth Invalid. The count of 3 shows that
            // neither attempt saved a row.
            oException = Assert.Throws<LogisticException>(() => oLogic.AddNew(new UID02180AE { START_CLASS = "M", START_OPT13 = 32 }));
            Assert.Equal(("DayOfMonth", "Invalid"), (oException.Name, oException.Logistic));
            Assert.Equal(3, Count());
        }

        [Fact]
        public void AddNew_rejects_unknown_program_or_user_and_saves_nothing()
        {
            UID02180AM oLogic = Logic();
            Assert.Equal("UID_CODE DataNotFd", Errs(oLogic.AddNew(new UID02180AE { UID_CODE = "UID99999X" })));
            Assert.Equal("REQ_USER DataNotFd", Errs(oLogic.AddNew(new UID02180AE { REQ_USER = "NOBODY" })));
            Assert.Equal(3, Count());
            // LAST_NO stays 3, so a rejected add does not use up a request number.
            Assert.Equal("3", _Trans.Query("SELECT LAST_NO FROM ZZHDKEYM WHERE PREFIX_CODE='UID02180A'")[0]["LAST_NO"]);
        }

        [Fact]
        public void Update_saves_the_change_and_stamps_it()
        {
            UID02180AM oLogic = Logic();
            UID02180AE oEntity = oLogic.Retrieves(Ev("FIRST"), new UID02180AE());
            oEntity.REQ_NAME01 = "Weekly backup";
            Assert.Empty(oLogic.Update(oEntity).Exceptions);
            // The commit keeps the change in the database; the next line re-reads the row.
            _Trans.Commit();

            VContexts oRow = Row(R1);
            // Only the name and the change stamp moved. START_TIME and ZADD_USER keep their stored
            // values.
            Assert.Equal(("Weekly backup", "ADMIN", "02:00", "ADMIN"), (oRow["REQ_NAME01"], oRow["ZCHG_USER"], oRow["START_TIME"], oRow["ZADD_USER"]));
            Assert.InRange(DateTime.Parse(oRow["ZCHG_DATE"]), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void Update_reports_missing_or_unknown_code()
        {
            UID02180AM oLogic = Logic();
            // An empty code reports DataMiss. A well-formed code with no row reports DataNotFd.
            Assert.Equal("REQ_CODE DataMiss", Errs(oLogic.Update(new UID02180AE())));
            Assert.Equal("REQ_CODE DataNotFd", Errs(oLogic.Update(new UID02180AE { REQ_CODE = "RQ0000000099" })));
        }

        [Fact]
        public void Delete_removes_the_row_or_reports_an_unknown_code()
        {
            UID02180AM oLogic = Logic();
            // Removing R2 leaves two rows. The later unknown code adds an error instead of
            // throwing.
            Assert.Empty(oLogic.Delete(new UID02180AE { REQ_CODE = R2 }).Exceptions);
            Assert.Null(Row(R2));
            Assert.Equal(2, Count());
            Assert.Equal("REQ_CODE DataNotFd", Errs(oLogic.Delete(new UID02180AE { REQ_CODE = "RQ0000000099" })));
        }

        [Fact]
        public void Default_fills_configured_columns_and_keeps_the_others()
        {
            // The ZZDEFLTM row gives program, column and value. Default fills REQ_NAME01 from it
            // and keeps the caller's REQ_URL. START_CLASS and REQ_STATUS come back as W and N
            // without any row here.
            _Trans.Execute("INSERT INTO ZZDEFLTM VALUES ('UID02180A', 'REQ_NAME01', 'New request')");
            UID02180AE oEntity = Logic().Default(new UID02180AE { REQ_URL = "x" });
            Assert.Equal(("New request", "x", "W", "N"), (oEntity.REQ_NAME01, oEntity.REQ_URL, oEntity.START_CLASS, oEntity.REQ_STATUS));
        }

        [Fact]
        public void Search_lists_the_rows_matching_both_conditions_with_their_PK_DATA()
        {
            // RQ0000000004 matches the name but not class N, RQ0000000005 matches the class but
            // not the name, and RQ0000000006 matches both. With the seed R3, two rows qualify.
            _Trans.Execute("INSERT INTO ZNREQTBM (REQ_CODE, REQ_NAME01, START_CLASS) VALUES ('RQ0000000004', 'Report archive', 'W'),"
                + " ('RQ0000000005', 'Cleanup', 'N'), ('RQ0000000006', 'Report mail weekly', 'N')");
            XEventArgs oArgs = Ev("");
            // Top caps the list at 10. Each Tn/Vn pair names a column and its value, and the pairs
            // must all match.
            oArgs.Top = 10;
            oArgs.Data["T1"] = "ZNREQTBM.REQ_NAME01";
            oArgs.Data["V1"] = "Report";
            oArgs.Data["T2"] = "ZNREQTBM.START_CLASS";
            oArgs.Data["V2"] = "N";
            System.Data.DataTable oTable = Logic().Search(oArgs, new UID02180AE()).Wxf.Table;
            Assert.Equal(new[] { R3, "RQ0000000006" }, oTable.Rows.Cast<System.Data.DataRow>().Select(x => (string)x["REQ_CODE"]));
            // PK_DATA is Base64 of "REQ_CODE=<code>", the same token that PageTests posts for
            // PICKUP.
            Assert.Equal(ZZGeneral.Base64Encoder("REQ_CODE=" + R3), oTable.Rows[0]["PK_DATA"]);
        }

        [Fact]
        public void Guest_may_not_add_update_or_delete()
        {
            // Rights errors carry the program code as Name, for example "UID02180A
            // NotAddnewRight".
            UID02180AM oLogic = Logic("GUEST");
            Assert.Equal("UID02180A NotAddnewRight", Errs(oLogic.AddNew(new UID02180AE())));
            Assert.Equal("UID02180A NotUpdateRight", Errs(oLogic.Update(new UID02180AE { REQ_CODE = R1 })));
            Assert.Equal("UID02180A NotDeleteRight", Errs(oLogic.Delete(new UID02180AE { REQ_CODE = R1 })));
            Assert.Equal(3, Count());
        }

        [Fact]
        public void User_without_access_may_not_retrieve_or_search()
        {
            // A user without access gets NotAccessRight, and REQ_CODE stays empty, so no row data
            // leaks into the entity.
            UID02180AM oLogic = Logic("NOBODY");
            UID02180AE oEntity = oLogic.Retrieves(Ev("FIRST"), new UID02180AE());
            Assert.Equal(("UID02180A NotAccessRight", ""), (Errs(oEntity), oEntity.REQ_CODE));
            Assert.Equal("UID02180A NotAccessRight", Errs(oLogic.Search(Ev(""), new UID02180AE())));
        }

        [Fact]
        public void Rows_above_the_users_security_right_are_out_of_reach()
        {
            // R2's security right of 60 is above the 50 stamped for ADMIN, which hides it. NEXT
            // from R1 skips to R3, and Update or Delete on R2 report DataNotFd while the row
            // itself remains.
            _Trans.Execute("UPDATE ZNREQTBM SET ZSECURITY_RIGHT=60 WHERE REQ_CODE=@p0", R2);
            UID02180AM oLogic = Logic();
            Assert.Equal(R3, oLogic.Retrieves(Ev("NEXT"), oLogic.Retrieves(Ev("FIRST"), new UID02180AE())).REQ_CODE);
            Assert.Equal("REQ_CODE DataNotFd", Errs(oLogic.Update(new UID02180AE { REQ_CODE = R2 })));
            Assert.Equal("REQ_CODE DataNotFd", Errs(oLogic.Delete(new UID02180AE { REQ_CODE = R2 })));
            Assert.NotNull(Row(R2));
        }
    }
}
