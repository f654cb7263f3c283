using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FendeVel.Platform
{
    public partial class ArchitectEngine
    {
        /// <summary>ODBC data source type of a DSN (DSNInfo.type).</summary>
        private const int DsnType = 1;

        // Connect strings already resolved, by data source name.
        private readonly Dictionary<string, string> mConnectStrings = new Dictionary<string, string>();

        /// <summary>Attaches a native engine; false (with the reason) when none can be made.</summary>
        public bool Initialize(out string errMessage)
        {
            // mStepEngine is a native pointer, so reading and assigning it needs an unsafe
            // context.
            unsafe
            {
                errMessage = "";
                // An existing engine is reused, so repeated calls never create a second one.
                if (mStepEngine == null)
                    mStepEngine = DFExports.createStepEngine();
                if (mStepEngine == null)
                    errMessage = "The engine could not be created.";
                return mStepEngine != null;
            }
        }

        private void Cleanup()
        {
            unsafe
            {
                // Destroy first, then clear the pointer, so a second Cleanup does nothing.
                if (mStepEngine != null)
                {
                    DFExports.StepEngineDestroy(mStepEngine);
                    mStepEngine = null;
                }
            }
        }

        private bool GetDSNListHelper(List<DSNInfo> dsnList, bool localized, out string errMessage)
        {
            List<string> names = new List<string>();
            List<string> descriptions = new List<string>();
            // On failure dsnList is left unchanged.
            if (!DFExports.GetDataSources(names, descriptions, out errMessage))
                return false;
            // names and descriptions are treated as parallel lists. descriptions needs at least
            // names.Count entries, or the index goes out of range.
            for (int i = 0; i < names.Count; i++)
            {
                DSNInfo info = new DSNInfo();
                info.name = names[i];
                info.desc = descriptions[i];
                // Every entry gets the same type, DsnType (1).
                info.type = DsnType;
                dsnList.Add(info);
            }
            return true;
        }

        /// <summary>The connect string of the data source dsnName, which must answer; kept until ClearConnectStrings.</summary>
        public bool GetConnectString(string dsnName, int type, out string connectString, out string errMessage)
        {
            errMessage = "";
            // The cache key is the exact, case-sensitive name. A cached string is returned without
            // testing the connection again.
            if (mConnectStrings.TryGetValue(dsnName, out connectString))
                return true;
            // Passing null always builds the DSN form, for example "Sales" gives "DSN=Sales;".
            connectString = ConnectStringFor(dsnName, null);
            if (!DFExports.TestConnect(connectString, out errMessage))
            {
                // A failed string is not cached, so the next call tries to connect again.
                connectString = "";
                return false;
            }
            mConnectStrings[dsnName] = connectString;
            return true;
        }

        public void ClearConnectStrings()
        {
            // After this, every name is tested again on its next lookup.
            mConnectStrings.Clear();
        }

        /// <summary>The full connect string for connectString, once it is seen to connect.</summary>
        public bool GetFullConnectString(string connectString, out string fullConnectString, out string errMessage)
        {
            fullConnectString = "";
            if (!DFExports.TestConnect(connectString, out errMessage))
                return false;
            fullConnectString = connectString;
            return true;
        }

        /// <summary>Checks that sql runs on connectString (its columns are described; no rows are read).</summary>
        public bool TestSQLQuery(string connectString, string sql, bool dataSetMode, out string errMessage)
        {
            return DFExports.GetColumnNames(connectString, sql, new List<string>(), out errMessage);
        }

        /// <summary>The data sets in the directory location, and the connect string that reaches them.</summary>
        public bool GetTableList(string location, int queryType, List<TableInfo> tableList, out string connectString, out string errMessage)
        {
            List<string> tables = new List<string>();
            // On failure tableList is left unchanged.
            if (!DFExports.GetDataSetTables(location, tables, out connectString, out errMessage))
                return false;
            foreach (string name in tables)
            {
                TableInfo info = new TableInfo();
                info.name = name;
                // Schema and catalog stay empty, so TableQuery quotes only the table name.
                info.schema = "";
                info.catalog = "";
                tableList.Add(info);
            }
            return true;
        }

        public bool GetTableList(string location, uint queryType, List<TableInfo> tableList, out string connectString, out string errMessage)
        {
            // The unchecked cast wraps values above int.MaxValue, for example 4294967295 becomes
            // -1.
            return GetTableList(location, (int)queryType, tableList, out connectString, out errMessage);
        }

        private static string QuoteName(string name)
        {
            // Inner quotes are doubled, for example my"tab becomes "my""tab".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>SELECT * from the table, its name qualified by the schema and catalog that are given.</summary>
        private static string TableQuery(string catalog, string schema, string table)
        {
            // Parts are added from the inside out. Catalog "C", empty schema and table "T" give
            // SELECT * FROM "C"."T".
            string name = QuoteName(table);
            if (!string.IsNullOrEmpty(schema))
                name = QuoteName(schema) + "." + name;
            if (!string.IsNullOrEmpty(catalog))
                name = QuoteName(catalog) + "." + name;
            return "SELECT * FROM " + name;
        }

        private static string ConnectStringFor(string dsnName, string connectString)
        {
            // A given connect string wins, and the DSN form is built only when it is null or
            // empty.
            return string.IsNullOrEmpty(connectString) ? "DSN=" + dsnName + ";" : connectString;
        }

        public bool GetFieldNames(string dsnName, string catalog, string schema, string table, string connectString, bool dataSetMode,
            List<string> fieldNames, out string errMessage)
        {
            return DFExports.GetColumnNames(ConnectStringFor(dsnName, connectString), TableQuery(catalog, schema, table), fieldNames, out errMessage);
        }

        public bool GetFieldNames(string dsnName, string connectString, string sql, bool dataSetMode, List<string> fieldNames, out string errMessage)
        {
            return DFExports.GetColumnNames(ConnectStringFor(dsnName, connectString), sql, fieldNames, out errMessage);
        }

        /// <summary>
        /// Turns values into their frequency distribution: one FreqInfo a distinct value (nulls are left out),
        /// most frequent first and equal counts by value, at most mMaxFreqRows of them.
        /// </summary>
        private void BuildFreqDist(List<string> values, List<FreqInfo> freqDist)
        {
            // The comparison is ordinal, so "a" and "A" are counted separately.
            Dictionary<string, int> counts = new Dictionary<string, int>(StringComparer.Ordinal);
            foreach (string value in values)
            {
                if (value == null)
                    continue;
                int count;
                // A missing key leaves count at 0, so the first occurrence stores 1.
                counts.TryGetValue(value, out count);
                counts[value] = count + 1;
            }
            List<FreqInfo> all = new List<FreqInfo>();
            foreach (KeyValuePair<string, int> entry in counts)
            {
                FreqInfo info = new FreqInfo();
                info.value = entry.Key;
                info.count = entry.Value;
                all.Add(info);
            }
            all.Sort(delegate (FreqInfo a, FreqInfo b)
            {
                // Counts are compared b to a, so they sort descending, and ties sort ascending by
                // ordinal value. For {x:2, b:2, a:5} the order is a, b, x.
                int byCount = b.count.CompareTo(a.count);
                return byCount != 0 ? byCount : string.CompareOrdinal(a.value, b.value);
            });
            // A cap of 0 leaves nothing, and a negative cap makes RemoveRange throw.
            if (all.Count > mMaxFreqRows)
                all.RemoveRange(mMaxFreqRows, all.Count - mMaxFreqRows);
            // Results are appended: freqDist is not cleared first.
            freqDist.AddRange(all);
        }

        /// <summary>Value frequencies of a field of a table.</summary>
        public bool GenerateFreqDist(string dsnName, string catalog, string schema, string table, string fieldName, string connectString,
            bool dataSetMode, List<FreqInfo> freqDist, ref string errMessage)
        {
            return GenerateFreqDist(dsnName, connectString, TableQuery(catalog, schema, table), fieldName, dataSetMode, freqDist, ref errMessage);
        }

        /// <summary>Value frequencies of a field of the result of sql.</summary>
        public bool GenerateFreqDist(string dsnName, string connectString, string sql, string fieldName, bool dataSetMode,
            List<FreqInfo> freqDist, ref string errMessage)
        {
            List<string> values = new List<string>();
            string error;
            if (!DFExports.ReadColumn(ConnectStringFor(dsnName, connectString), sql, fieldName, 0, values, out error))
            {
                // errMessage is written only on failure, so on success it keeps what the caller
                // put in.
                errMessage = error;
                return false;
            }
            BuildFreqDist(values, freqDist);
            return true;
        }

        private static int FieldIndex(List<TextFileFieldInfo> fields, string fieldName, out string errMessage)
        {
            errMessage = "";
            for (int i = 0; i < fields.Count; i++)
            {
                // The first match wins, compared ordinally and case-sensitively.
                if (fields[i].name == fieldName)
                    return i;
            }
            errMessage = "The field " + fieldName + " is not in the file layout.";
            return -1;
        }

        private bool ReadDelimited(string fileName, List<TextFileFieldInfo> fields, string delimiter, string qualifier, int skipRows,
            bool preserveWhitespace, int maxRows, bool useBOM, int encoding, string fieldName, List<string> values, out string errMessage)
        {
            int index = FieldIndex(fields, fieldName, out errMessage);
            if (index < 0)
                return false;
            // Only the first character is used. An empty delimiter falls back to a comma, and an
            // empty qualifier gives '\0'.
            char delimiterChar = string.IsNullOrEmpty(delimiter) ? ',' : delimiter[0];
            char qualifierChar = string.IsNullOrEmpty(qualifier) ? '\0' : qualifier[0];
            return DFExports.ReadDelimitedColumn(fileName, delimiterChar, qualifierChar, skipRows, preserveWhitespace, useBOM, encoding,
                index, maxRows, values, out errMessage);
        }

        private bool ReadFixed(string fileName, List<TextFileFieldInfo> fields, int recordLength, int skipRows, int maxRows, bool truncate,
            bool useBOM, int encoding, string fieldName, List<string> values, out string errMessage)
        {
            int index = FieldIndex(fields, fieldName, out errMessage);
            if (index < 0)
                return false;
            // Position and width come from the layout entry of the named field.
            return DFExports.ReadFixedColumn(fileName, recordLength, skipRows, truncate, useBOM, encoding, fields[index].startPos,
                fields[index].length, maxRows, values, out errMessage);
        }

        /// <summary>Value frequencies of a field of a delimited text file, over at most maxOutput rows when above 0.</summary>
        public bool GenerateFreqDist(string fileName, List<TextFileFieldInfo> fields, string delimiter, string qualifier, int skipRows,
            bool preserveWhitespace, int maxOutput, bool useBOM, int encoding, string fieldName, List<FreqInfo> freqDist, ref string errMessage)
        {
            List<string> values = new List<string>();
            string error;
            if (!ReadDelimited(fileName, fields, delimiter, qualifier, skipRows, preserveWhitespace, maxOutput, useBOM, encoding, fieldName,
                values, out error))
            {
                errMessage = error;
                return false;
            }
            BuildFreqDist(values, freqDist);
            return true;
        }

        /// <summary>Value frequencies of a field of a fixed-width file, over at most maxOutput records when above 0.</summary>
        public bool GenerateFreqDist(string fileName, List<TextFileFieldInfo> fields, int recordLength, int skipRows, int maxOutput,
            bool truncate, bool useBOM, int encoding, string fieldName, List<FreqInfo> freqDist, ref string errMessage)
        {
            List<string> values = new List<string>();
            string error;
            if (!ReadFixed(fileName, fields, recordLength, skipRows, maxOutput, truncate, useBOM, encoding, fieldName, values, out error))
            {
                errMessage = error;
                return false;
            }
            BuildFreqDist(values, freqDist);
            return true;
        }

        /// <summary>The values of a field of a delimited text file, at most maxRows (or maxOutput) when above 0.</summary>
        public bool LoadFromTxtFile(string fileName, List<TextFileFieldInfo> fields, string delimiter, string qualifier, int skipRows,
            bool preserveWhitespace, int maxOutput, bool useBOM, int encoding, string fieldName, int maxRows, StringCollection values,
            out string errMessage)
        {
            List<string> read = new List<string>();
            // maxRows takes precedence when it is above 0, and maxOutput applies otherwise.
            if (!ReadDelimited(fileName, fields, delimiter, qualifier, skipRows, preserveWhitespace, maxRows > 0 ? maxRows : maxOutput,
                useBOM, encoding, fieldName, read, out errMessage))
                return false;
            // values is cleared only after a successful read, so a failure leaves its old
            // contents.
            values.Clear();
            values.AddRange(read.ToArray());
            return true;
        }

        /// <summary>The values of a field of a fixed-width file, at most maxRows (or maxOutput) when above 0.</summary>
        public bool LoadFromFixedFile(string fileName, List<TextFileFieldInfo> fields, int recordLength, int skipRows, int maxOutput,
            bool truncate, bool useBOM, int encoding, string fieldName, int maxRows, StringCollection values, ref string errMessage)
        {
            List<string> read = new List<string>();
            string error;
            if (!ReadFixed(fileName, fields, recordLength, skipRows, maxRows > 0 ? maxRows : maxOutput, truncate, useBOM, encoding,
                fieldName, read, out error))
            {
                errMessage = error;
                return false;
            }
            // values is cleared only after a successful read, so a failure leaves its old
            // contents.
            values.Clear();
            values.AddRange(read.ToArray());
            return true;
        }
    }
}
