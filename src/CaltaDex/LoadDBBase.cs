/*
 * Provides a data row that returns null for absent columns, and a MonoBehaviour base that loads
 * every row of one named SQLite table into dataTable, removes a cached database file, and maps
 * integers to booleans.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;

public class DataRow : Dictionary<string, object>
{
    public DataRow()
    {

    }
    public object this[string column]
    {
        // A missing column reads as null rather than throwing.
        get { if (ContainsKey(column)) { return base[column]; } return null; }
        // Writing an unknown column adds it instead of failing.
        set { if (ContainsKey(column)) { base[column] = value; } else { Add(column, value); } }
    }
}


namespace CaltaDex
{
    public class LoadDBBase : MonoBehaviour
    {
        protected DataTable dataTable;

        public LoadDBBase()
        {

        }

       

        protected void CreateDBFolder(string foldername, string tablename)
        {

            string path = foldername + ".db";
            SqliteDatabase sqlDB = new SqliteDatabase(path, "data");
            // The table name is double-quoted with inner quotes doubled, so a"b becomes "a""b";
            // null becomes an empty name.
            string command = "select* from \"" + (tablename ?? "").Replace("\"", "\"\"") + "\"";
            dataTable = sqlDB.ExecuteQuery(command);

        }

        //********************刪除前一個sqlite資料庫**************
        protected void DeleteFile(string foldername)
        {
            string path = Application.temporaryCachePath + "/" + foldername + ".db";
            FileInfo exit_file = new FileInfo(path);
            if (exit_file.Exists)
            {
                File.Delete(path);
            }
        }

        protected bool ConversionBool(int loopints)
        {
            // Only exactly 1 maps to true; 0, 2 or -1 give false.
            if(loopints == 1)
            {
                return true;
            }

            return false;
        }

    }
}
