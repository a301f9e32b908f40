// Stand-in for the Microsoft Access OLE DB provider (Microsoft.ACE.OLEDB.12.0), which Mono does not
// have: Mono's System.Data.OleDb classes throw NotImplementedException. Compiled into Jxc.dll, these
// classes take the place of Mono's (warning CS0436) and run SQL_Data's calls on the SQLite file that
// the connection string's Data Source names, through Mono.Data.Sqlite. They hold only the members
// SQL_Data calls.
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder oledb = new DbConnectionStringBuilder();
            oledb.ConnectionString = connectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = (string)oledb["Data Source"];
            Sqlite = new SqliteConnection(sqlite.ConnectionString);
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }

        // The Access SQL the pages send, in SQLite's words: "SELECT TOP n …" becomes "SELECT … LIMIT n",
        // and a #date# literal, written by DateTime.ToString() in the current culture, becomes
        // 'yyyy-MM-dd HH:mm:ss'.
        internal static string Translate(string sql)
        {
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (top.Success)
            {
                sql = "SELECT " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value;
            }
            return Regex.Replace(sql, "#([^#']+)#", delegate (Match date)
            {
                DateTime value;
                return DateTime.TryParse(date.Groups[1].Value, out value) ? "'" + value.ToString("yyyy-MM-dd HH:mm:ss") + "'" : date.Value;
            });
        }
    }

    public class OleDbCommand
    {
        private readonly SqliteCommand command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            command = new SqliteCommand(OleDbConnection.Translate(cmdText), connection.Sqlite);
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(command.ExecuteReader(behavior));
        }
    }

    // SQL_Data.GetDataReader hands this on; no page reads from it.
    public class OleDbDataReader
    {
        internal readonly SqliteDataReader Sqlite;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            Sqlite = reader;
        }
    }

    public class OleDbDataAdapter
    {
        internal readonly SqliteDataAdapter Sqlite;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            Sqlite = new SqliteDataAdapter(OleDbConnection.Translate(selectCommandText), selectConnection.Sqlite);
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new OleDbConnection(selectConnectionString))
        {
        }

        public int Fill(DataSet dataSet)
        {
            return Sqlite.Fill(dataSet);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return Sqlite.Fill(dataSet, srcTable);
        }

        public int Update(DataSet dataSet, string srcTable)
        {
            return Sqlite.Update(dataSet, srcTable);
        }
    }

    // Gives the adapter its INSERT and UPDATE commands, as OleDbCommandBuilder does for Access.
    public class OleDbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            new SqliteCommandBuilder(adapter.Sqlite);
        }
    }
}
