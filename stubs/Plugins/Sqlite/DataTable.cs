// Stand-in for the SQLite kit's DataTable: the rows a query gave, each one the game's own DataRow
// (src/CaltaDex/LoadDBBase.cs), column name to value.
using System.Collections.Generic;

public class DataTable
{
    public List<DataRow> Rows { get; private set; }

    public DataTable()
    {
        Rows = new List<DataRow>();
    }
}
