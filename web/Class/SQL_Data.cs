/*
 * Wraps one OLE DB connection to a database file, whose path is the datapath app setting joined to
 * the site root. Each public method opens the connection on demand and closes it when done, except
 * GetDataReader, which hands the closing to the reader it returns. SQL text is run as given. The
 * row helpers give their adapter the connection string, so each opens its own connection, and a
 * command builder makes the update and insert commands from the query's columns. Close keeps the
 * connection object for reuse; Dispose releases it and sets the field to null, so the next Open
 * makes a new one.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Net.Sockets;

public class SQL_Data : IDisposable
{
    protected OleDbConnection Connection;
    protected string ConnectionString;
    public SQL_Data()
    {
        // The path comes from HttpContext.Current, so the object can only be built while a request
        // is running. The path is quoted inside the connection string.
        this.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"" + HttpContext.Current.Server.MapPath("~/") + System.Configuration.ConfigurationManager.AppSettings["datapath"].ToString() + "\"";
    }
    /// <summary>
    /// Closes and then disposes the connection, and any error in either step is swallowed.
    /// </summary>
    ~SQL_Data()
    {
        try
        {
            if (Connection != null)
            {
                Connection.Close();
            }
        }
        catch (Exception ex)
        {
        }

        try
        {
            Dispose();
        }
        catch { }
    }
    /// <summary>
    /// Makes the connection object on first use and opens it only when it is closed. An error while
    /// opening is passed on to the caller.
    /// </summary>
    protected void Open()
    {
        if (Connection == null)
        {
            try
            {
                Connection = new OleDbConnection(this.ConnectionString);
            }
            catch (Exception ex)
            {
            }
        }
        if (Connection.State.Equals(ConnectionState.Closed))
        {
            try
            {
                Connection.Open();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }

    public void Close()
    {
        try
        {
            if (Connection != null)
            {
                Connection.Close();
            }
        }
        catch (Exception ex)
        {
        }
    }

    public void Dispose()
    {
        try
        {
            if (Connection != null)
            {
                Connection.Dispose();
                Connection = null;
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// CommandBehavior.CloseConnection makes closing the reader also close this object's
    /// connection, so the caller must close the reader.
    /// </summary>
    public OleDbDataReader GetDataReader(string SqlString)
    {
        Open();
        OleDbDataReader dr;
        try
        {
            OleDbCommand cmd = new OleDbCommand(SqlString, Connection);

            dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

        }
        catch (Exception ex)
        {
            throw;
        }
        return dr;
    }
    /// <summary>
    /// The finally block closes the connection whether Fill succeeds or throws.
    /// </summary>
    public DataSet GetDataSet(string SqlString)
    {
        DataSet ds = new DataSet();
        Open();
        try
        {
            OleDbDataAdapter oda = new OleDbDataAdapter(SqlString, Connection);

            oda.Fill(ds);
        }
        catch (Exception ex)
        {
            throw;
        }
        finally
        {

            Close();
        }
        return ds;
    }
    /// <summary>
    /// Returns the first row of the result, or null when there are no rows. CaseSensitive false
    /// makes string comparisons in the set ignore case.
    /// </summary>
    public DataRow GetDataRow(string SqlString)
    {
        DataSet ds = GetDataSet(SqlString);
        ds.CaseSensitive = false;
        if (ds.Tables[0].Rows.Count > 0)
        {
            return ds.Tables[0].Rows[0];
        }
        else
        {
            return null;
        }

    }
    /// <summary>
    /// Fills the table named by the query text, sets the first S columns named in TDN to the values
    /// in TDS on every row, and writes the changes back through the builder's commands. For
    /// example, with TDN {"a","b"}, TDS {"1","2"}, S 2 and three rows, that is six assignments and
    /// one update. Any error gives false instead of an exception.
    /// </summary>
    public bool UpRow(string[] TDN, string[] TDS, int S, string ACC_SQL)
    {
        try
        {

            Open();
            DataSet ds = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(ACC_SQL, ConnectionString);
            OleDbCommandBuilder sb = new OleDbCommandBuilder(da);
            da.Fill(ds, ACC_SQL);
            int J = ds.Tables[ACC_SQL].Rows.Count;

            for (int i = 0; i < J; i++)
            {
                ds.Tables[ACC_SQL].Rows[i].BeginEdit();
                for (int x = 0; x < S; x++)
                {
                    ds.Tables[ACC_SQL].Rows[i][TDN[x]] = TDS[x];
                }
                ds.Tables[ACC_SQL].Rows[i].EndEdit();
            }
            da.Update(ds, ACC_SQL);
            Close();
            return true;
        }
        catch (Exception ex)
        {

            Close();
            return false;

        }
    }
    /// <summary>
    /// Fill reads the query's rows so that the table has the query's columns. One new row gets the
    /// first S name–value pairs, and Update inserts it. Returns false on any error.
    /// </summary>
    public bool AddRow(string[] TDN, string[] TDS, int S, string ACC_SQL)
    {
        try
        {


            Open();
            DataSet ds = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(ACC_SQL, ConnectionString);
            OleDbCommandBuilder sb = new OleDbCommandBuilder(da);
            da.Fill(ds, ACC_SQL);
            DataRow ndr = ds.Tables[ACC_SQL].NewRow();
            for (int x = 0; x < S; x++)
            {
                ndr[TDN[x]] = TDS[x];
            }
            ds.Tables[ACC_SQL].Rows.Add(ndr);
            da.Update(ds, ACC_SQL);
            Close();
            return true;
        }
        catch (Exception ex)
        {
            Close();
            return false;

        }
    }

    /// <summary>
    /// Returns the filled table under the query text's name; the connection is closed even if Fill
    /// throws.
    /// </summary>
    public DataTable ReadTable(string ACC_SQL)
    {
        Open();
        DataSet ds = new DataSet();
        OleDbDataAdapter da = new OleDbDataAdapter(ACC_SQL, ConnectionString);
        OleDbCommandBuilder sb = new OleDbCommandBuilder(da);
        try
        {
            da.Fill(ds, ACC_SQL);
        }
        finally
        {
            Close();
        }
        return ds.Tables[ACC_SQL];
    }
    /// <summary>
    /// Returns the first row, or null when there is none, because indexing an empty row list throws
    /// and the catch turns that into null.
    /// </summary>
    public DataRow ReadRow(string ACC_SQL)
    {
        Open();
        DataSet ds = new DataSet();
        OleDbDataAdapter da = new OleDbDataAdapter(ACC_SQL, ConnectionString);
        OleDbCommandBuilder sb = new OleDbCommandBuilder(da);
        try
        {
            da.Fill(ds, ACC_SQL);
        }
        finally
        {
            Close();
        }
        try
        {
            return ds.Tables[ACC_SQL].Rows[0];
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// Runs a statement that returns no rows and returns its affected-row count; the finally block
    /// closes the connection after that count is taken.
    /// </summary>
    public int ACC_SQL(string ACC_SQL)
    {
        Open();
        try
        {
            OleDbCommand C = new OleDbCommand(ACC_SQL, Connection);
            int S = C.ExecuteNonQuery();
            return S;
        }
        finally
        {
            Close();
        }
    }
}
