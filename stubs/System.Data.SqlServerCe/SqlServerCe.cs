// Stand-in for SQL Server Compact 3.5's ADO.NET provider (System.Data.SqlServerCe), which cannot
// be had here. LINQ to SQL takes this provider for a Data Source ending in ".sdf"; these classes
// hand every call on to SQLite through Mono.Data.Sqlite, and turn the SQL Server dialect that this
// project's queries produce into SQLite's. Only the members that LINQ to SQL calls are here.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Registered under the invariant name "System.Data.SqlServerCe.3.5" in DbProviderFactories.
    /// </summary>
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection()
        {
            // Only connections are created here: DbProviderFactory's other Create methods are not
            // overridden and keep the base behavior, which returns null, whereas the real factory
            // gives SqlCe commands, parameters and the rest.
            return new SqlCeConnection();
        }
    }

    /// <summary>
    /// A SQLite connection; the Data Source is the database file (|DataDirectory| is expanded).
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        static SqlCeConnection()
        {
            SqliteFunction.RegisterFunction(typeof(DatePartFunction));
            SqliteFunction.RegisterFunction(typeof(ConvertFunction));
        }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Close() { Inner.Close(); }
        public override void Open() { Inner.Open(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolationLevel argument is ignored and SQLite's default transaction is begun,
            // unlike SQL Server Compact, which honors the requested level.
            return new SqlCeTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Answers to the connection that began it, as SubmitChanges checks.
    /// </summary>
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;
        internal readonly SqliteTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    /// <summary>
    /// Runs its text on SQLite after rewriting what SQLite lacks or reads otherwise.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex Top = new Regex(@"SELECT TOP \(([^)]+)\) ");
        private static readonly Regex Apply = new Regex(@"(OUTER|CROSS) APPLY \(");
        private static readonly Regex Alias = new Regex(@"^\s*AS (\[\w+\])");

        private readonly SqliteCommand inner = new SqliteCommand();
        private SqlCeConnection connection;
        private SqlCeTransaction transaction;

        public override string CommandText
        {
            // Gives back the rewritten SQLite text rather than the text that was set, unlike the
            // real command, which returns what it was given.
            get { return inner.CommandText; }
            set { inner.CommandText = ToSqlite(value); }
        }

        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqlCeConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (SqlCeTransaction)value;
                inner.Transaction = transaction == null ? null : transaction.Inner;
            }
        }

        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { inner.Prepare(); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        /// <summary>
        /// A SQLite integer (long) scalar comes back as Int32 through Convert.ToInt32, which throws
        /// OverflowException for values outside Int32's range; other result types pass through
        /// unchanged.
        /// </summary>
        public override object ExecuteScalar() { return SqlCeDataReader.ToInt32(inner.ExecuteScalar()); }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(inner.ExecuteReader(behavior));
        }

        /// <summary>
        /// SQL Server's forms in the SQL that LINQ to SQL writes, as SQLite takes them: tables
        /// without "[dbo].", TOP as LIMIT, @@IDENTITY as last_insert_rowid(), the part or type
        /// name that DATEPART and CONVERT take quoted (the functions below do the work), "+"
        /// joining strings as "||" (these queries add no numbers in SQL), and a one-column OUTER
        /// APPLY as its subquery in place of each use of its [value].
        /// </summary>
        internal static string ToSqlite(string sql)
        {
            sql = sql.Replace("[dbo].", "").Replace("@@IDENTITY", "last_insert_rowid()").Replace(" + ", " || ");
            sql = Regex.Replace(sql, @"\b(DATEPART|CONVERT)\((\w+)(\(\w+\))?,", "$1('$2',");
            Match m;
            while ((m = Top.Match(sql)).Success)
            {
                int end = EndOfScope(sql, m.Index);
                sql = sql.Insert(end, " LIMIT " + m.Groups[1].Value).Remove(m.Index + 7, m.Length - 7);
            }
            while ((m = Apply.Match(sql)).Success)
            {
                int open = m.Index + m.Length - 1;
                int close = EndOfScope(sql, open + 1);
                string subquery = sql.Substring(open, close + 1 - open);
                Match alias = Alias.Match(sql.Substring(close + 1));
                sql = sql.Remove(m.Index, close + 1 + alias.Length - m.Index).Replace(alias.Groups[1].Value + ".[value]", subquery);
            }
            return sql;
        }

        /// <summary>
        /// Where the parenthesis that encloses position start closes, or the end of the text.
        /// </summary>
        private static int EndOfScope(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                depth += sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
                if (depth < 0)
                {
                    return i;
                }
            }
            return sql.Length;
        }
    }

    /// <summary>
    /// SQLite's reader, giving INTEGER values as Int32 (the mappings here hold no BigInt).
    /// </summary>
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        internal static object ToInt32(object value)
        {
            return value is long ? (object)Convert.ToInt32(value) : value;
        }

        public override Type GetFieldType(int ordinal)
        {
            Type type = inner.GetFieldType(ordinal);
            // Every SQLite INTEGER column reports Int32 whatever its declared width, where SQL
            // Server Compact reports the column's own type.
            return type == typeof(long) ? typeof(int) : type;
        }

        public override object GetValue(int ordinal) { return ToInt32(inner.GetValue(ordinal)); }

        public override int GetValues(object[] values)
        {
            int count = inner.GetValues(values);
            for (int i = 0; i < count; i++)
            {
                values[i] = ToInt32(values[i]);
            }
            return count;
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = inner.GetSchemaTable();
            schema.Columns["DataType"].ReadOnly = false;
            foreach (DataRow row in schema.Rows)
            {
                if ((Type)row["DataType"] == typeof(long))
                {
                    row["DataType"] = typeof(int);
                }
            }
            return schema;
        }

        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(inner.GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool Read() { return inner.Read(); }
        public override void Close() { inner.Close(); }
    }

    /// <summary>
    /// DATEPART('Year' | 'Month' | 'Day', date).
    /// </summary>
    [SqliteFunction(Name = "DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class DatePartFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime date = Convert.ToDateTime(args[1], CultureInfo.InvariantCulture);
            switch (args[0].ToString())
            {
                case "Year":
                    return date.Year;
                case "Month":
                    return date.Month;
                // Only Year and Month are told apart; any other part name, such as Quarter or
                // Hour, returns the day, whereas SQL Server Compact supports many more dateparts.
                default:
                    return date.Day;
            }
        }
    }

    /// <summary>
    /// CONVERT('DATETIME', 'mm/dd/yyyy', 101), CONVERT('Int', value), and CONVERT of a value to
    /// text (NCHAR, NVARCHAR).
    /// </summary>
    [SqliteFunction(Name = "CONVERT", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal sealed class ConvertFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            switch (args[0].ToString().ToUpperInvariant())
            {
                case "DATETIME":
                    // The style argument is never read and the text must be in M/d/yyyy form, or
                    // ParseExact throws; the real CONVERT parses according to the given style.
                    return DateTime.ParseExact(args[1].ToString().Replace(" ", ""), "M/d/yyyy", CultureInfo.InvariantCulture);
                case "INT":
                    return Convert.ToInt32(args[1]);
                default:
                    // Every type name other than DATETIME and INT, whatever it is, yields the
                    // value as invariant-culture text.
                    return Convert.ToString(args[1], CultureInfo.InvariantCulture);
            }
        }
    }
}
