namespace Ixlelin.Framework.Business
{
    using Dot.StreamObject;
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// The base of a screen's business logic: its connection and who is signed on.
    /// </summary>
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
    }

    /// <summary>
    /// What a request asks of the business logic.
    /// </summary>
    public class XEventArgs
    {
        public string UDEF_CODE { get; set; } = "";
        public string Events { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string Sender { get; set; } = "";
        public int Top { get; set; }
        public VContexts Data { get; set; } = new VContexts();
    }

    public static class Util
    {
        public static bool IsNullOrEmpty(string cValue) { return string.IsNullOrEmpty(cValue); }
    }

    /// <summary>
    /// The defaults of a screen's columns (table ZZDEFLTM).
    /// </summary>
    public class ZZDefault
    {
        public string UID_CODE { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
        public StreamContext Trans { get; set; }

        private string Find(string cColumn)
        {
            return Trans.Query("SELECT DEFAULT_VALUE FROM ZZDEFLTM WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn)
                .Select(r => r["DEFAULT_VALUE"]).FirstOrDefault();
        }

        public string getDefault(string cColumn, string cValue) { return Find(cColumn) ?? cValue; }

        public DateTime getDefault(string cColumn, DateTime dValue)
        {
            string strValue = Find(cColumn);
            return strValue == null ? dValue : DateTime.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        public int getDefault(string cColumn, int iValue)
        {
            string strValue = Find(cColumn);
            return strValue == null ? iValue : int.Parse(strValue);
        }

        public bool getDefault(string cColumn, bool bValue)
        {
            string strValue = Find(cColumn);
            return strValue == null ? bValue : new Ixlelin.Framework.Util.XConvert().ToBoolean(strValue);
        }
    }

    /// <summary>
    /// The settings (table ZZSETTGM): the user's, else the one for all users (LOGON_ID ""), else the default.
    /// </summary>
    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; } = "";
        public StreamContext Trans { get; set; }

        public bool getBoolean(string cCode, string cDefault)
        {
            string strValue = Trans.Query("SELECT SET_VALUE FROM ZZSETTGM WHERE SET_CODE = @p0 AND LOGON_ID IN (@p1, '') ORDER BY LOGON_ID DESC", cCode, ZZLOGON_ID)
                .Select(r => r["SET_VALUE"]).FirstOrDefault() ?? cDefault;
            return strValue.ToUpperInvariant() == "YES";
        }
    }

    /// <summary>
    /// The rights of the users on the screens (table ZZRIGHTM): ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE.
    /// </summary>
    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight)
        {
            return Trans.Query("SELECT 1 FROM ZZRIGHTM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRight).Count > 0;
        }
    }

    /// <summary>
    /// The data rights of the user on a table (table ZZDATARM): security codes stamped on new rows, and the
    /// security right that the rows' ZSECURITY_RIGHT may not pass.
    /// </summary>
    public class ZZDataPermission
    {
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
        public string TABLE_NAME { get; set; } = "";
        public StreamContext Trans { get; set; }
        public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

        public void DataAccessRight()
        {
            ACCESS_AUTH = Trans.Query("SELECT * FROM ZZDATARM WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME)
                .FirstOrDefault() ?? new VContexts();
        }

        public void AccessCondition(Condition oCondition)
        {
            if (oCondition.EntityType.GetProperties().Any(p => p.GetCustomAttribute<AttributeMapping>()?.ColumnName == "ZSECURITY_RIGHT"))
            {
                oCondition.LessEquals("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT"));
            }
        }

        public void UpdateCondition(Condition oCondition) { AccessCondition(oCondition); }

        public void DeleteCondition(Condition oCondition) { AccessCondition(oCondition); }
    }

    /// <summary>
    /// The next document number of PREFIX_CODE (table ZZHDKEYM), taken inside the caller's transaction:
    /// DT_PREFIX and the number, 12 characters.
    /// </summary>
    public class ZZHDKeyLib
    {
        public StreamContext Trans { get; set; }
        public string PREFIX_CODE { get; set; } = "";
        public string DT_NO { get; private set; } = "";

        public void Process()
        {
            Trans.Execute("UPDATE ZZHDKEYM SET LAST_NO = LAST_NO + 1 WHERE PREFIX_CODE = @p0", PREFIX_CODE);
            VContexts oRow = Trans.Query("SELECT DT_PREFIX, LAST_NO FROM ZZHDKEYM WHERE PREFIX_CODE = @p0", PREFIX_CODE)[0];
            DT_NO = oRow["DT_PREFIX"] + oRow["LAST_NO"].PadLeft(12 - oRow["DT_PREFIX"].Length, '0');
        }
    }

    /// <summary>
    /// What the database's catalog says of a column.
    /// </summary>
    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; private set; }

        public void getDefault(string cTable, string cColumn)
        {
            PK_COLUMN_BIT = Trans.PrimaryKeys(cTable).Contains(cColumn, StringComparer.OrdinalIgnoreCase);
        }
    }
}
