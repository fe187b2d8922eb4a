namespace Dot.StreamObject
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Maps a property to a table column; as a column of a query it also carries its Name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string Name { get; set; } = "";
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";
    }

    /// <summary>
    /// A row of a table; Verified once it is read from or saved to the database.
    /// </summary>
    public class EntityObject
    {
        public bool Verified { get; set; }
    }

    /// <summary>
    /// A rule of the business logic that the data broke: the field, the message code and what was given.
    /// </summary>
    public class LogisticException : Exception
    {
        public string Name { get; set; }
        public string Logistic { get; set; }
        public string Refx { get; set; }

        public LogisticException(string cName, string cLogistic, string cRefx)
            : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }
    }

    /// <summary>
    /// Named values, "" for a missing one.
    /// </summary>
    public class VContexts : Dictionary<string, string>
    {
        public VContexts() : base(StringComparer.OrdinalIgnoreCase) { }

        public new string this[string cKey]
        {
            get { string strValue; return cKey != null && TryGetValue(cKey, out strValue) && strValue != null ? strValue : ""; }
            set { base[cKey] = value; }
        }

        public string getValue(string cKey) { return this[cKey]; }

        public int getInteger(string cKey)
        {
            int iValue;
            return int.TryParse(this[cKey], out iValue) ? iValue : 0;
        }

        public bool getBoolean(string cKey) { return IsTrue(this[cKey]); }

        /// <summary>"True", "1", "Y" or "YES", in any case.</summary>
        public static bool IsTrue(string cValue)
        {
            string strValue = (cValue ?? "").ToUpperInvariant();
            return strValue == "TRUE" || strValue == "1" || strValue == "Y" || strValue == "YES";
        }
    }

    /// <summary>
    /// Trace of the framework: Debug lines while IXLELIN_DEBUG_LOG is on, errors always.
    /// </summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG)
            {
                System.Diagnostics.Trace.WriteLine(cFile + ": " + cText);
            }
        }

        public static void Error(string cFile, Exception ex) { Error(cFile, ex.ToString()); }

        public static void Error(string cFile, string cText)
        {
            System.Diagnostics.Trace.TraceError(cFile + ": " + cText);
        }
    }
}
