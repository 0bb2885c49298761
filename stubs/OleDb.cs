// Stand-in for System.Data.OleDb: Mono's only throws "OleDb is not implemented" and the Jet and SQL Server
// providers exist only on Windows. Just the members the site calls, handed on to SQLite (Mono.Data.Sqlite);
// "Data Source" names the database file. SQL turns: "SELECT TOP n ..." to "... LIMIT n", "+" beside a string literal to "||".
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection mConnection = new SqliteConnection();

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString
        {
            get { return mConnection.ConnectionString; }
            set
            {
                // Only the Data Source value is kept and every other keyword is dropped, unlike
                // OleDb, which passes the whole string to its provider.
                string mFile = Regex.Match(value, "Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
                mConnection.ConnectionString = "Data Source=" + mFile.Replace("|DataDirectory|", Convert.ToString(AppDomain.CurrentDomain.GetData("DataDirectory")));
            }
        }
        public void Open() { mConnection.Open(); }
        public void Close() { mConnection.Close(); }
    }

    public class OleDbParameterCollection
    {
        internal Collections.Generic.List<object> mValues = new Collections.Generic.List<object>();

        /// <summary>
        /// The name is ignored and nothing is returned, unlike OleDb, which returns the new
        /// OleDbParameter; values still bind in order, as OleDb's ? placeholders do.
        /// </summary>
        public void AddWithValue(string parameterName, object value) { mValues.Add(value); }
    }

    public class OleDbCommand
    {
        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        internal SqliteCommand toSqlite()
        {
            string mSQL = Regex.Replace(CommandText, @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            mSQL = Regex.Replace(mSQL, @"('(?:[^']|'')*')|(?<=')\s*\+|\+(?=\s*')", m => m.Groups[1].Success ? m.Value : " ||");
            SqliteCommand mCommand = new SqliteCommand(mSQL, Connection.mConnection);
            foreach (object mValue in Parameters.mValues)
            {
                mCommand.Parameters.Add(new SqliteParameter { Value = mValue });
            }
            return mCommand;
        }
        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(toSqlite().ExecuteReader()); }
        public OleDbDataReader ExecuteReader(CommandBehavior behavior) { return new OleDbDataReader(toSqlite().ExecuteReader(behavior)); }
        public int ExecuteNonQuery() { return toSqlite().ExecuteNonQuery(); }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader mReader;

        internal OleDbDataReader(SqliteDataReader reader) { mReader = reader; }

        public bool HasRows { get { return mReader.HasRows; } }
        public object this[string name] { get { return mReader[name]; } }
        public object GetValue(int ordinal) { return mReader.GetValue(ordinal); }
        public bool Read() { return mReader.Read(); }
        public void Close() { mReader.Close(); }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand mSelectCommand;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { mSelectCommand = new OleDbCommand(selectCommandText, selectConnection); }

        public int Fill(DataSet dataSet, string srcTable) { return new SqliteDataAdapter(mSelectCommand.toSqlite()).Fill(dataSet, srcTable); }
    }
}
