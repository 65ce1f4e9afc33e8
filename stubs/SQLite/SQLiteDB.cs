// Stand-in for the SQLiteKit's SQLiteDB and SQLiteQuery (that Unity SQLite kit is not on these machines), handing on to Microsoft.Data.Sqlite. No encryption: Key sets no key.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>One open database: a file, or an in-memory copy of a stream.</summary>
public class SQLiteDB
{
    internal SqliteConnection Connection;

    static SqliteConnection Connect(string dataSource)
    {
        // No pooling: a closed file must really be closed, since the game deletes and replaces it.
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dataSource, Pooling = false }.ToString());
        c.Open();
        return c;
    }

    /// <summary>Opens the file, creating an empty database if it does not exist.</summary>
    public void Open(string path)
    {
        Close();
        Connection = Connect(path);
    }

    /// <summary>Loads the database held in the stream into memory; changes are not written back.</summary>
    public void OpenStream(string name, Stream stream)
    {
        Close();
        string tmp = Path.Combine(Path.GetTempPath(), "sqlitedb-" + Guid.NewGuid().ToString("N") + ".db");
        try
        {
            using (FileStream f = File.Create(tmp)) { stream.Position = 0; stream.CopyTo(f); }
            SqliteConnection memory = Connect(":memory:");
            try { using (SqliteConnection file = Connect(tmp)) file.BackupDatabase(memory); }
            catch { memory.Dispose(); throw; }
            Connection = memory;
        }
        finally { File.Delete(tmp); }
    }

    /// <summary>Databases here are never encrypted, so no key is applied.</summary>
    public void Key(string key)
    {
    }

    public void Close()
    {
        if (Connection != null) { Connection.Dispose(); Connection = null; }
    }
}

/// <summary>One prepared statement; Step executes it and moves to the next result row.</summary>
public class SQLiteQuery
{
    readonly SqliteCommand m_command;
    readonly Exception m_error;
    SqliteDataReader m_reader;

    /// <summary>False when the file turned out not to be a readable database (encrypted or not SQLite).</summary>
    public bool isDB { get; private set; }

    public SQLiteQuery(SQLiteDB db, string query)
    {
        if (db.Connection == null) throw new InvalidOperationException("SQLiteDB is not open");
        m_command = db.Connection.CreateCommand();
        m_command.CommandText = query;
        isDB = true;
        try { m_command.Prepare(); }
        catch (SqliteException e) { m_error = e; isDB = e.SqliteErrorCode != 26; } // 26 = SQLITE_NOTADB
    }

    /// <summary>True while a result row is available.</summary>
    public bool Step()
    {
        if (m_error != null) throw m_error;
        if (m_reader == null) m_reader = m_command.ExecuteReader();
        return m_reader.Read();
    }

    /// <summary>Gives the named parameter (e.g. "@id") its value; null is stored as NULL. Bind before the first Step.</summary>
    public void Bind(string name, object value)
    {
        m_command.Parameters.AddWithValue(name, value ?? DBNull.Value);
    }

    /// <summary>The column names of the result, available after the first Step.</summary>
    public string[] ColumnNames
    {
        get
        {
            string[] names = new string[m_reader.FieldCount];
            for (int i = 0; i < names.Length; i++) names[i] = m_reader.GetName(i);
            return names;
        }
    }

    public bool IsNULL(string column) { return m_reader.IsDBNull(m_reader.GetOrdinal(column)); }
    public string GetString(string column) { return Convert.ToString(m_reader.GetValue(m_reader.GetOrdinal(column)), System.Globalization.CultureInfo.InvariantCulture); }
    public int GetInteger(string column) { return Convert.ToInt32(m_reader.GetValue(m_reader.GetOrdinal(column))); }
    public double GetDouble(string column) { return Convert.ToDouble(m_reader.GetValue(m_reader.GetOrdinal(column))); }

    /// <summary>Finishes the statement and frees it.</summary>
    public void Release()
    {
        if (m_reader != null) { m_reader.Dispose(); m_reader = null; }
        m_command.Dispose();
    }
}
