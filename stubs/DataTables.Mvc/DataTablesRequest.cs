// Stand-in for the DataTables.Mvc package (not served by any registry here):
// only the request members that the library calls, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace DataTables.Mvc
{
    public interface IDataTablesRequest
    {
        int Start { get; }
        int Length { get; }
        Search Search { get; }
        ColumnCollection Columns { get; }
    }

    public class DataTablesRequest : IDataTablesRequest
    {
        public int Start { get; set; }
        public int Length { get; set; }
        public Search Search { get; set; } = new Search();
        public ColumnCollection Columns { get; set; } = new ColumnCollection();
    }

    public class Search
    {
        public string Value { get; set; } = string.Empty;
    }

    public class Column
    {
        public enum OrderDirection { Ascendant, Descendant }

        public string Data { get; set; }
        public bool IsOrdered { get; set; }
        public OrderDirection SortDirection { get; set; }
    }

    public class ColumnCollection : List<Column>
    {
        // Columns the request sorts by, in the order given.
        public IEnumerable<Column> GetSortedColumns()
        {
            return this.Where(c => c.IsOrdered);
        }
    }
}
