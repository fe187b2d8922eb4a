/*
 * Three entity types map properties onto columns of tables ZNREQTBM, ZUPRGHDM and ZNUSERTM, and
 * StreamContext reads and writes them through reflection. StreamContext takes the table from the
 * first mapped property it finds, so every property of a type must name the same table. Key
 * columns are not declared here: StreamContext reads them from the table's primary key in the
 * database. These classes only decide which columns are read and written and which C# type each
 * value is converted to.
 */
namespace Ixlelin.Entity
{
    using Dot.StreamObject;
    using System;

    /// <summary>
    /// Table ZNREQTBM: the scheduled task requests.
    /// </summary>
    public class ZNREQTBMEntity : EntityObject
    {
        /// <summary>
        /// Each ColumnName matches its property name, but Fill and SaveChanges use ColumnName only,
        /// so the property name may change without changing SQL. Strings start as "", and a NULL
        /// column is read back as "".
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_CODE")] public string REQ_CODE { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="UID_CODE")] public string UID_CODE { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_NAME01")] public string REQ_NAME01 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_NAME02")] public string REQ_NAME02 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_URL")] public string REQ_URL { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_OPT")] public string REQ_OPT { get; set; } = "";
        /// <summary>
        /// A date left at its default, DateTime.MinValue, is written as NULL and read back as
        /// MinValue. Other dates are stored as "yyyy-MM-dd HH:mm:ss" text, so fractions of a second
        /// are lost.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_DATE")] public DateTime START_DATE { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_TIME")] public string START_TIME { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="TASK_REQ_DATE")] public DateTime TASK_REQ_DATE { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="TASK_REQ_TIME")] public string TASK_REQ_TIME { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_CLASS")] public string START_CLASS { get; set; } = "";
        /// <summary>
        /// A NULL column is read as 0, and text that is not a number throws during Fill.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT13")] public int START_OPT13 { get; set; }
        /// <summary>
        /// Written as 1 or 0. It is read as true for "1", "TRUE", "Y" or "YES" in any case, and as
        /// false for anything else, NULL included.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT01")] public bool START_OPT01 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT02")] public bool START_OPT02 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT03")] public bool START_OPT03 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT04")] public bool START_OPT04 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT05")] public bool START_OPT05 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT06")] public bool START_OPT06 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT07")] public bool START_OPT07 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT08")] public bool START_OPT08 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT09")] public bool START_OPT09 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT10")] public bool START_OPT10 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT11")] public bool START_OPT11 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT12")] public bool START_OPT12 { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_OPT15")] public string START_OPT15 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_RMKS")] public string REQ_RMKS { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="START_BIT")] public bool START_BIT { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_STATUS")] public string REQ_STATUS { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="REQ_USER")] public string REQ_USER { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZADD_DATE")] public DateTime ZADD_DATE { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZADD_USER")] public string ZADD_USER { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZCHG_DATE")] public DateTime ZCHG_DATE { get; set; }
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZCHG_USER")] public string ZCHG_USER { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_CODE1")] public string ZSECURITY_CODE1 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_CODE2")] public string ZSECURITY_CODE2 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_CODE3")] public string ZSECURITY_CODE3 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_CODE4")] public string ZSECURITY_CODE4 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_CODE5")] public string ZSECURITY_CODE5 { get; set; } = "";
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_CODE6")] public string ZSECURITY_CODE6 { get; set; } = "";
        /// <summary>
        /// ZZDataPermission.AccessCondition adds ZSECURITY_RIGHT &lt;= the user's SECURITY_RIGHT
        /// for any type that maps this column, and this is the only type here that does. When the
        /// user has no ZZDATARM row, the limit is 0.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM", ColumnName="ZSECURITY_RIGHT")] public int ZSECURITY_RIGHT { get; set; }
    }

    /// <summary>
    /// Table ZUPRGHDM: the programs.
    /// </summary>
    public class ZUPRGHDMEntity : EntityObject
    {
        /// <summary>
        /// This is the only mapped property, so the table name comes from it, and inserts write
        /// only this column. SELECT * reads every column, but Fill copies only this one.
        /// </summary>
        [AttributeMapping(TableName="ZUPRGHDM", ColumnName="UID_CODE")] public string UID_CODE { get; set; } = "";
    }

    /// <summary>
    /// Table ZNUSERTM: the users.
    /// </summary>
    public class ZNUSERTMEntity : EntityObject
    {
        /// <summary>
        /// As with ZUPRGHDM, the table name comes from this single property, and only LOGON_ID is
        /// filled or written.
        /// </summary>
        [AttributeMapping(TableName="ZNUSERTM", ColumnName="LOGON_ID")] public string LOGON_ID { get; set; } = "";
    }
}
