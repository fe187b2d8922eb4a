namespace Dot.StreamObject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Terms ANDed together; the groups made by NewCondition are ORed, and that OR is ANDed with the terms.
    /// </summary>
    public class Condition
    {
        private Type _EntityType;
        private List<string> _Terms = new List<string>();
        private List<object> _Values = new List<object>();
        private List<Condition> _Groups = new List<Condition>();

        public Condition(Type oEntityType) { _EntityType = oEntityType; }

        public Type EntityType { get { return _EntityType; } }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition(_EntityType);
            _Groups.Add(oCondition);
            return oCondition;
        }

        public void Equals(string cColumn, object oValue) { Add(cColumn, "=", oValue); }
        public void GreaterThan(string cColumn, object oValue) { Add(cColumn, ">", oValue); }
        public void LessThan(string cColumn, object oValue) { Add(cColumn, "<", oValue); }
        public void LessEquals(string cColumn, object oValue) { Add(cColumn, "<=", oValue); }

        /// <summary>The column contains the text.</summary>
        public void Expression(string cColumn, string cText)
        {
            if (string.IsNullOrEmpty(cColumn))
            {
                return;
            }
            _Terms.Add("instr(" + Column(cColumn) + ", {" + _Values.Count + "}) > 0");
            _Values.Add(cText ?? "");
        }

        private void Add(string cColumn, string cOperator, object oValue)
        {
            _Terms.Add(Column(cColumn) + " " + cOperator + " {" + _Values.Count + "}");
            _Values.Add(oValue);
        }

        /// <summary>"TABLE.COLUMN" or "COLUMN", as a quoted column name.</summary>
        public static string Column(string cColumn)
        {
            return "\"" + cColumn.Substring(cColumn.LastIndexOf('.') + 1).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>The SQL of the condition, its values added to oArgs as parameters; "" when it holds nothing.</summary>
        public string ToSql(List<object> oArgs)
        {
            List<string> oParts = _Terms.Select((t, i) => t.Replace("{" + i + "}", "@p" + (oArgs.Count + i))).ToList();
            oArgs.AddRange(_Values);
            List<string> oGroups = _Groups.Select(g => g.ToSql(oArgs)).Where(s => s != "").ToList();
            if (oGroups.Count > 0)
            {
                oParts.Add("(" + string.Join(" OR ", oGroups) + ")");
            }
            return oParts.Count == 0 ? "" : "(" + string.Join(" AND ", oParts) + ")";
        }
    }

    /// <summary>
    /// What to read of one entity type: its conditions, its order and how many rows at most (Top, 0 for all).
    /// </summary>
    public class CriteriaRetrieve
    {
        private Condition _Condition;
        private List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type oEntityType)
        {
            EntityType = oEntityType;
            _Condition = new Condition(oEntityType);
        }

        public Type EntityType { get; private set; }
        public int Top { get; set; }

        public Condition NewCondition() { return _Condition; }

        public void OrderBy(string cColumn, bool bAscending)
        {
            _OrderBy.Add(Condition.Column(cColumn) + (bAscending ? " ASC" : " DESC"));
        }

        public string ToSql(string cTable, List<object> oArgs)
        {
            string cWhere = _Condition.ToSql(oArgs);
            return "SELECT * FROM " + cTable + (cWhere != "" ? " WHERE " + cWhere : "")
                + (_OrderBy.Count > 0 ? " ORDER BY " + string.Join(", ", _OrderBy) : "")
                + (Top > 0 ? " LIMIT " + Top : "");
        }
    }
}
