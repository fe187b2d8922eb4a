namespace Ixlelin.Framework.Business
{
    using Dot.StreamObject;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Loads a query definition (table ZZUSQLTM: its tables' columns in ORDINAL order) into oZZQLite.
    /// </summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        public void Process(string cUSQL_CODE)
        {
            oZZQLite = new ZZQLite { Restrict = Restrict };
            foreach (VContexts oRow in Trans.Query("SELECT * FROM ZZUSQLTM WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_CODE))
            {
                oZZQLite.AttributeMappings.Add(new AttributeMapping { Name = oRow["COLUMN_NAME"], TableName = oRow["TABLE_NAME"], ColumnName = oRow["COLUMN_NAME"] });
            }
        }
    }

    /// <summary>
    /// A query over the columns of AttributeMappings (their first table), with "field contains value" clauses;
    /// Make writes SQLStatement with the values as quoted literals, ordered by the first column.
    /// </summary>
    public class ZZQLite
    {
        private List<string> _Where = new List<string>();

        public List<AttributeMapping> AttributeMappings { get; private set; } = new List<AttributeMapping>();
        public int Restrict { get; set; }
        public string SQLStatement { get; private set; } = "";

        /// <summary>One field contains the value, or any of a ";"-list when cMode is ZZLOOKUP_ANY_COLUMN.</summary>
        public void AddXWhereClause(string cMode, string cFields, string cValue)
        {
            if (string.IsNullOrEmpty(cFields) || string.IsNullOrEmpty(cValue))
            {
                return;
            }
            IEnumerable<string> oFields = cMode == "ZZLOOKUP_ANY_COLUMN" ? cFields.Split(';').Where(f => f != "") : new[] { cFields };
            _Where.Add("(" + string.Join(" OR ", oFields.Select(f => "instr(" + Condition.Column(f) + ", '" + cValue.Replace("'", "''") + "') > 0")) + ")");
        }

        public void Make()
        {
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(a => a.TableName + "." + Condition.Column(a.ColumnName)))
                + " FROM " + AttributeMappings[0].TableName
                + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "")
                + " ORDER BY " + Condition.Column(AttributeMappings[0].ColumnName)
                + (Restrict > 0 ? " LIMIT " + Restrict : "");
        }
    }
}
