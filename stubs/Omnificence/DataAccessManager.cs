// Stand-in for DataAccessManager of Omnificence, the maker's library.
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Omnificence.DataAccessControl
{
    public static class DataAccessManager
    {
        // The rows as column-to-value dictionaries, ready for JavaScriptSerializer.
        public static List<Dictionary<string, object>> DataTableToJSON(DataTable table)
        {
            return table.Rows.Cast<DataRow>()
                .Select(row => table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row.IsNull(c) ? null : row[c]))
                .ToList();
        }
    }
}
