namespace Ixlelin.Framework.Util
{
    using Dot.StreamObject;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;

    /// <summary>
    /// General functions of the framework.
    /// </summary>
    public static class ZZGeneral
    {
        public static string Base64Encoder(string cText) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText)); }

        public static string Base64Decoder(string cText) { return Encoding.UTF8.GetString(Convert.FromBase64String(cText)); }

        /// <summary>A value of the current request (query string or posted form), "" when none.</summary>
        public static string XRequest(string cName)
        {
            HttpRequest oRequest = HttpContext.Current == null ? null : HttpContext.Current.Request;
            return (oRequest == null ? null : oRequest.Form[cName] ?? oRequest.QueryString[cName]) ?? "";
        }

        /// <summary>The name of the site's connection string (appSetting DbName).</summary>
        public static string DbName() { return ConfigurationManager.AppSettings["DbName"]; }

        /// <summary>A time of day such as 9:05 or 09:05.</summary>
        public static bool IsTime(string cTime)
        {
            Match oMatch = Regex.Match(cTime ?? "", @"^\s*(\d{1,2}):(\d{2})\s*$");
            return oMatch.Success && int.Parse(oMatch.Groups[1].Value) < 24 && int.Parse(oMatch.Groups[2].Value) < 60;
        }

        public static string FormatTime(string cTime)
        {
            string[] oParts = cTime.Trim().Split(':');
            return int.Parse(oParts[0]).ToString("00") + ":" + oParts[1];
        }
    }

    /// <summary>
    /// Converts between the values of the entities and the texts of the page.
    /// </summary>
    public class XConvert
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        public string ToString(object oValue)
        {
            if (oValue is DateTime)
            {
                DateTime dValue = (DateTime)oValue;
                if (dValue == DateTime.MinValue)
                {
                    return "";
                }
                return dValue.ToString(dValue.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(oValue, CultureInfo.InvariantCulture) ?? "";
        }

        public DateTime ToDateTime(string cValue)
        {
            DateTime dValue;
            return DateTime.TryParse(cValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
        }

        public int ToInt(object oValue)
        {
            int iValue;
            return int.TryParse(Convert.ToString(oValue, CultureInfo.InvariantCulture), out iValue) ? iValue : 0;
        }

        public bool ToBoolean(string cValue)
        {
            return VContexts.IsTrue(cValue);
        }

        /// <summary>"" for an empty date.</summary>
        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A set of rows declared column by column: XDeclareStart, XDeclare each column, XDeclareFinal; then for each row
    /// AddNew, set its values and PK_DATA, Update. Table holds the rows, PK_DATA being a column of its own.
    /// </summary>
    public class Wxf
    {
        private DataRow _Row;

        public DataTable Table { get; private set; } = new DataTable();
        public List<AttributeMapping> Columns { get; private set; } = new List<AttributeMapping>();

        public void XDeclareStart()
        {
            Table = new DataTable();
            Columns = new List<AttributeMapping>();
        }

        public void XDeclare(AttributeMapping oColumn)
        {
            Columns.Add(oColumn);
            Table.Columns.Add(oColumn.Name, typeof(object));
        }

        public void XDeclareFinal() { Table.Columns.Add("PK_DATA", typeof(string)); }

        public void AddNew() { _Row = Table.NewRow(); }

        public object this[string cName]
        {
            get { return _Row[cName]; }
            set { _Row[cName] = value ?? DBNull.Value; }
        }

        public string PK_DATA
        {
            get { return Convert.ToString(_Row["PK_DATA"]); }
            set { _Row["PK_DATA"] = value; }
        }

        public void Update() { Table.Rows.Add(_Row); }
    }

    /// <summary>
    /// Splits "key=value" pairs joined by Separator (each Base64 encoded when DecodeBase64).
    /// </summary>
    public class Spliter
    {
        private string _Source;
        private VContexts _Values = new VContexts();

        public Spliter(string cSource) { _Source = cSource ?? ""; }

        public char Separator { get; set; } = '|';
        public char Separatorb { get; set; } = '=';
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            foreach (string cPart in _Source.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string cPair = DecodeBase64 ? ZZGeneral.Base64Decoder(cPart) : cPart;
                int iPos = cPair.IndexOf(Separatorb);
                if (iPos > 0)
                {
                    _Values[cPair.Substring(0, iPos)] = cPair.Substring(iPos + 1);
                }
            }
        }

        public string this[string cKey] { get { return _Values[cKey]; } }
    }
}
