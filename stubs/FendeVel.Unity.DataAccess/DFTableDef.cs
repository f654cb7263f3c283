// Stand-in for the native data access layer's table definition: the table's column rows (SQLColumns).
using System.Collections.Generic;

namespace FendeVel.Unity.DataAccess
{
    public class DFTableDef
    {
        internal DFTableDef(string name, string schema, string catalog, List<string[]> columns)
        {
            Name = name;
            Schema = schema;
            Catalog = catalog;
            ColumnCount = columns.Count;
        }

        public string Name { get; private set; }
        public string Schema { get; private set; }
        public string Catalog { get; private set; }
        public int ColumnCount { get; private set; }
    }
}
