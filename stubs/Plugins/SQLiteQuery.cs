// Stands in for the SQLite wrapper's query: binds the "?" values in order and steps through the rows with Microsoft.Data.Sqlite.
using System;
using System.Text;
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
    private readonly SqliteCommand command;
    private SqliteDataReader reader;
    private int bound;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        if (db.connection == null)
        {
            throw new InvalidOperationException("SQLiteDB is not open");
        }
        StringBuilder text = new StringBuilder();
        bool quoted = false;
        int count = 0;
        foreach (char c in query)
        {
            quoted ^= c == '\'';
            text.Append(c);
            if (c == '?' && !quoted)
            {
                text.Append(++count);
            }
        }
        command = db.connection.CreateCommand();
        command.CommandText = text.ToString();
    }

    public void Bind(int value)
    {
        command.Parameters.AddWithValue("?" + ++bound, value);
    }

    public void Bind(string value)
    {
        command.Parameters.AddWithValue("?" + ++bound, (object)value ?? DBNull.Value);
    }

    public bool Step()
    {
        if (reader == null)
        {
            reader = command.ExecuteReader();
        }
        return reader.Read();
    }

    public int GetInteger(string column)
    {
        int i = reader.GetOrdinal(column);
        return reader.IsDBNull(i) ? 0 : reader.GetInt32(i);
    }

    public string GetString(string column)
    {
        int i = reader.GetOrdinal(column);
        return reader.IsDBNull(i) ? null : reader.GetString(i);
    }

    public void Release()
    {
        if (reader != null)
        {
            reader.Dispose();
        }
        command.Dispose();
    }
}
