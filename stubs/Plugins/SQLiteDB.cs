// Stands in for the SQLite wrapper's database handle: a Microsoft.Data.Sqlite connection to a file, or to memory filled from a stream.
using System.IO;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection connection;

    public void Open(string filename)
    {
        Close();
        connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = filename, Pooling = false }.ToString());
        connection.Open();
    }

    public void OpenStream(string name, Stream stream)
    {
        Close();
        string copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        using (FileStream file = File.Create(copy))
        {
            stream.Position = 0;
            stream.CopyTo(file);
        }
        using (SqliteConnection template = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = copy, Pooling = false }.ToString()))
        {
            template.Open();
            connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            template.BackupDatabase(connection);
        }
        File.Delete(copy);
    }

    public void Close()
    {
        if (connection != null)
        {
            connection.Dispose();
            connection = null;
        }
    }
}
