// Stand-in for the SQLite kit's SqliteDatabase: runs a query through Mono.Data.Sqlite on the copy of
// the database that the game reads from Application.temporaryCachePath (LoadDBBase.DeleteFile
// removes it once the tables are read), copied there from the loose file in StreamingAssets.
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
    private readonly string path;

    /// <summary>
    /// dbName is the file name, as "gamedata.db"; packName names the pack a packed build takes it
    /// from, while here the loose file is copied.
    /// </summary>
    public SqliteDatabase(string dbName, string packName)
    {
        path = Path.Combine(Application.temporaryCachePath, dbName);
        if (!File.Exists(path))
        {
            File.Copy(Path.Combine(Application.streamingAssetsPath, dbName), path);
        }
    }

    public DataTable ExecuteQuery(string query)
    {
        DataTable dataTable = new DataTable();
        try
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(query, connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataRow row = new DataRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            row[reader.GetName(i)] = StorageValue(reader.GetValue(i));
                        }
                        dataTable.Rows.Add(row);
                    }
                }
            }
        }
        catch (Mono.Data.Sqlite.SqliteException e)
        {
            throw new global::SqliteException(e.Message);
        }
        return dataTable;
    }

    /// <summary>
    /// Each value as the kit gave it by its storage class, whatever the column's declared type:
    /// INTEGER as int, REAL as double, TEXT as string, NULL as null.
    /// </summary>
    private static object StorageValue(object value)
    {
        if (value is DBNull)
        {
            return null;
        }
        if (value is long || value is int || value is short || value is byte || value is bool)
        {
            return unchecked((int)Convert.ToInt64(value));
        }
        if (value is float || value is decimal)
        {
            return Convert.ToDouble(value);
        }
        return value;
    }
}
