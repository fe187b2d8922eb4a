namespace Dot.StreamObject
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Mono.Data.Sqlite;

    /// <summary>
    /// The database of one connection string (SQLite). A Writeable context holds one connection and transaction
    /// until Commit, RollBack or Close, and may go on after Commit; a read-only one opens a connection a call.
    /// </summary>
    public class StreamContext
    {
        private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private string _ConnectionString;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;

        public StreamContext(string cDbName)
        {
            // The indexer gives null for a name missing from the configuration, so such a name
            // throws here.
            _ConnectionString = ConfigurationManager.ConnectionStrings[cDbName].ConnectionString;
        }

        public bool Writeable { get; set; }

        public void RetrieveEntity(EntityObject oEntity)
        {
            Type oType = oEntity.GetType();
            CriteriaRetrieve oCriteria = new CriteriaRetrieve(oType);
            Condition oCondition = oCriteria.NewCondition();
            // Each key property adds an equality term, and the terms are ANDed. With no key
            // columns the condition is empty, the SELECT has no WHERE, and the first row of the
            // whole table is filled.
            foreach (PropertyInfo oProperty in KeyProperties(oType))
            {
                oCondition.Equals(Mapping(oProperty).ColumnName, oProperty.GetValue(oEntity));
            }
            List<object> oArgs = new List<object>();
            List<VContexts> oRows = Query(oCriteria.ToSql(TableName(oType), oArgs), oArgs.ToArray());
            // When no row matches, the entity is left as it was, Verified included.
            if (oRows.Count > 0)
            {
                Fill(oEntity, oRows[0]);
            }
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
        {
            // This changes the caller's criteria, whose Top stays 1 afterwards, and the SQL ends
            // with LIMIT 1.
            oCriteria.Top = 1;
            return RetrieveEntitys(oCriteria).FirstOrDefault();
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve oCriteria)
        {
            List<object> oArgs = new List<object>();
            string cSql = oCriteria.ToSql(TableName(oCriteria.EntityType), oArgs);
            List<EntityObject> oEntitys = new List<EntityObject>();
            foreach (VContexts oRow in Query(cSql, oArgs.ToArray()))
            {
                // EntityType needs a public parameterless constructor and must derive from
                // EntityObject, or this line throws.
                EntityObject oEntity = (EntityObject)Activator.CreateInstance(oCriteria.EntityType);
                Fill(oEntity, oRow);
                oEntitys.Add(oEntity);
            }
            return oEntitys;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
        {
            // Cast throws InvalidCastException when T is not the criteria's entity type or a base
            // of it.
            return RetrieveEntitys(oCriteria).Cast<T>().ToList();
        }

        /// <summary>Inserts an entity that is not Verified, updates one that is.</summary>
        public void SaveChanges(EntityObject oEntity)
        {
            Type oType = oEntity.GetType();
            List<PropertyInfo> oColumns = Columns(oType).ToList();
            // Values are in the order of oColumns, so @p0 is bound to the first mapped column, @p1
            // to the second, and so on.
            object[] oArgs = oColumns.Select(p => ToDb(p.GetValue(oEntity))).ToArray();
            string cSql;
            if (!oEntity.Verified)
            {
                // For mapped columns A and B this gives INSERT INTO T ("A", "B") VALUES (@p0,
                // @p1).
                cSql = "INSERT INTO " + TableName(oType) + " (" + string.Join(", ", oColumns.Select(p => Condition.Column(Mapping(p).ColumnName)))
                    + ") VALUES (" + string.Join(", ", oColumns.Select((p, i) => "@p" + i)) + ")";
            }
            else
            {
                List<PropertyInfo> oKeys = KeyProperties(oType);
                // The key terms reuse the SET parameters through IndexOf, so no extra values are
                // needed. KeyProperties only returns mapped columns, so IndexOf always finds them;
                // a key at position 0 gives WHERE "KEY" = @p0.
                cSql = "UPDATE " + TableName(oType) + " SET " + string.Join(", ", oColumns.Select((p, i) => Condition.Column(Mapping(p).ColumnName) + " = @p" + i))
                    + " WHERE " + string.Join(" AND ", oKeys.Select(p => Condition.Column(Mapping(p).ColumnName) + " = @p" + oColumns.IndexOf(p)));
            }
            Execute(cSql, oArgs);
            // This runs only after Execute succeeds, and it runs even when the UPDATE changed no
            // row.
            oEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject oEntity)
        {
            Type oType = oEntity.GetType();
            List<PropertyInfo> oKeys = KeyProperties(oType);
            // Parameters are numbered by position among the key properties only, and values are
            // bound in that same order.
            Execute("DELETE FROM " + TableName(oType) + " WHERE " + string.Join(" AND ", oKeys.Select((p, i) => Condition.Column(Mapping(p).ColumnName) + " = @p" + i)),
                oKeys.Select(p => ToDb(p.GetValue(oEntity))).ToArray());
            // An entity that is saved again after this is inserted, not updated.
            oEntity.Verified = false;
        }

        public void Commit()
        {
            if (_Transaction != null)
            {
                _Transaction.Commit();
            }
            // Clearing the field makes the next Writeable call begin a new transaction on the kept
            // connection.
            _Transaction = null;
        }

        public void RollBack()
        {
            if (_Transaction != null)
            {
                _Transaction.Rollback();
            }
            _Transaction = null;
        }

        public void Close()
        {
            // Work that was not committed is rolled back before the connection is disposed.
            RollBack();
            if (_Connection != null)
            {
                _Connection.Dispose();
            }
            _Connection = null;
        }

        /// <summary>The rows of a query, each column by name; values are given as @p0, @p1, ...</summary>
        public List<VContexts> Query(string cSql, params object[] oArgs)
        {
            List<VContexts> oRows = new List<VContexts>();
            Run(cSql, oArgs, oCommand =>
            {
                using (IDataReader oReader = oCommand.ExecuteReader())
                {
                    while (oReader.Read())
                    {
                        VContexts oRow = new VContexts();
                        for (int i = 0; i < oReader.FieldCount; i++)
                        {
                            // NULL and empty text both become "". VContexts ignores case, so when
                            // two result columns share a name, the later one overwrites the
                            // earlier.
                            oRow[oReader.GetName(i)] = oReader.IsDBNull(i) ? "" : Convert.ToString(oReader.GetValue(i), CultureInfo.InvariantCulture);
                        }
                        oRows.Add(oRow);
                    }
                }
            });
            return oRows;
        }

        /// <summary>Runs a statement; returns the rows it changed.</summary>
        public int Execute(string cSql, params object[] oArgs)
        {
            int iRows = 0;
            Run(cSql, oArgs, oCommand => iRows = oCommand.ExecuteNonQuery());
            return iRows;
        }

        private void Run(string cSql, object[] oArgs, Action<SqliteCommand> oAction)
        {
            // A held connection exists only after an earlier Writeable call that was not followed
            // by Close.
            SqliteConnection oConnection = _Connection ?? new SqliteConnection(_ConnectionString);
            if (oConnection.State != ConnectionState.Open)
            {
                oConnection.Open();
            }
            try
            {
                // The first Writeable call keeps the connection and starts a transaction, and
                // later calls run inside it until Commit or RollBack.
                if (Writeable)
                {
                    _Connection = oConnection;
                    if (_Transaction == null)
                    {
                        _Transaction = oConnection.BeginTransaction();
                    }
                }
                using (SqliteCommand oCommand = new SqliteCommand(cSql, oConnection, _Transaction))
                {
                    for (int i = 0; i < oArgs.Length; i++)
                    {
                        // Values pass through ToDb again. Text and numbers are unchanged by it, so
                        // values that SaveChanges already converted stay as they are.
                        oCommand.Parameters.AddWithValue("@p" + i, ToDb(oArgs[i]));
                    }
                    oAction(oCommand);
                }
            }
            finally
            {
                if (!Writeable)
                {
                    oConnection.Dispose();
                }
            }
        }

        private static object ToDb(object oValue)
        {
            if (oValue is DateTime)
            {
                // DateTime.MinValue is stored as NULL, and Fill reads NULL back as MinValue. Other
                // dates become invariant text without fractions of a second.
                return (DateTime)oValue == DateTime.MinValue ? null : ((DateTime)oValue).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            }
            if (oValue is bool)
            {
                // Stored as 1 or 0. Fill reads "1" back as true through VContexts.IsTrue.
                return (bool)oValue ? 1 : 0;
            }
            return oValue;
        }

        private static void Fill(EntityObject oEntity, VContexts oRow)
        {
            foreach (PropertyInfo oProperty in Columns(oEntity.GetType()))
            {
                // A column missing from the row reads as "".
                string strValue = oRow[Mapping(oProperty).ColumnName];
                if (oProperty.PropertyType == typeof(string))
                {
                    oProperty.SetValue(oEntity, strValue);
                }
                else if (oProperty.PropertyType == typeof(DateTime))
                {
                    // Text that does not parse as a date throws FormatException during the fill.
                    oProperty.SetValue(oEntity, strValue == "" ? DateTime.MinValue : DateTime.Parse(strValue, CultureInfo.InvariantCulture));
                }
                else if (oProperty.PropertyType == typeof(bool))
                {
                    oProperty.SetValue(oEntity, oRow.getBoolean(Mapping(oProperty).ColumnName));
                }
                else
                {
                    // Other types go through Convert.ChangeType, with NULL read as "0": a NULL int
                    // column becomes 0, and non-numeric text throws.
                    oProperty.SetValue(oEntity, Convert.ChangeType(strValue == "" ? "0" : strValue, oProperty.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            // A filled entity counts as Verified, so a later SaveChanges updates it instead of
            // inserting it.
            oEntity.Verified = true;
        }

        private static AttributeMapping Mapping(PropertyInfo oProperty) { return oProperty.GetCustomAttribute<AttributeMapping>(); }

        private static IEnumerable<PropertyInfo> Columns(Type oType) { return oType.GetProperties().Where(p => Mapping(p) != null); }

        /// <summary>
        /// The table comes from the first mapped property; a type with no mapped property makes
        /// First throw.
        /// </summary>
        private static string TableName(Type oType) { return Mapping(Columns(oType).First()).TableName; }

        private List<PropertyInfo> KeyProperties(Type oType)
        {
            HashSet<string> oKeys = new HashSet<string>(PrimaryKeys(TableName(oType)), StringComparer.OrdinalIgnoreCase);
            return Columns(oType).Where(p => oKeys.Contains(Mapping(p).ColumnName)).ToList();
        }

        /// <summary>The primary key columns of a table, from the database's own catalog.</summary>
        public List<string> PrimaryKeys(string cTable)
        {
            // pk is 0 for columns outside the key and 1, 2, ... for key columns in key order, so a
            // composite key comes back in its declared order.
            return Query("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", cTable).Select(r => r["name"]).ToList();
        }
    }

    /// <summary>
    /// The rows of a SQL statement, read one after another; Top limits them (0 for all).
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Index;

        public QueryRows(StreamContext oTrans) { _Trans = oTrans; }

        public string CommandText { get; set; } = "";
        public int Top { get; set; }

        public void Open()
        {
            // The whole result is read into memory; each row becomes an array of its column texts,
            // and this[i] addresses that array by position.
            _Rows = _Trans.Query(CommandText).Select(r => r.Values.Cast<object>().ToArray()).ToList();
            if (Top > 0 && _Rows.Count > Top)
            {
                // Top trims the rows only after all of them are read.
                _Rows.RemoveRange(Top, _Rows.Count - Top);
            }
            _Index = 0;
        }

        public bool EOF { get { return _Index >= _Rows.Count; } }
        /// <summary>
        /// Reading while EOF is true throws ArgumentOutOfRangeException.
        /// </summary>
        public object this[int i] { get { return _Rows[_Index][i]; } }
        public void MoveNext() { _Index++; }
        /// <summary>
        /// Clearing the rows makes EOF true until Open is called again.
        /// </summary>
        public void Close() { _Rows.Clear(); }
    }
}
