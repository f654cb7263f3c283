using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Serializer;
using FendeVel.Windows.Forms.Properties;

namespace FendeVel.Windows.Forms.FilterConnectionView
{
    /// <summary>
    /// Keeps the filter of each connection in the user settings (FilterDictionary), under
    /// "&lt;connection type&gt;.&lt;connection name&gt;", and checks filter text.
    /// </summary>
    public class DatabaseConnectionFilterService
    {
        private const char Separator = '\u001f';

        private static string Key(string name, string type)
        {
            return (type ?? "") + "." + (name ?? "");
        }

        private static SerializableDictionary<string, string> Filters
        {
            get
            {
                if (Settings.Default.FilterDictionary == null)
                    Settings.Default.FilterDictionary = new SerializableDictionary<string, string>();
                return Settings.Default.FilterDictionary;
            }
        }

        public bool IsFilterDefined(string name, string type)
        {
            return Filters.ContainsKey(Key(name, type));
        }

        public bool IsFilterDefined(IDatabaseConnection connection)
        {
            return connection != null && IsFilterDefined(connection.Name, connection.Type);
        }

        /// <summary>The stored filter, with its name lists split into entries; null when none is stored.</summary>
        public IDatabaseFilterObject GetFilterObject(string name, string type)
        {
            string text;
            if (!Filters.TryGetValue(Key(name, type), out text))
                return null;
            string[] f = text.Split(Separator);
            var filter = new DatabaseFilterObject();
            filter.IsSchemaFilterChecked = Field(f, 0) == "1";
            filter.SchemaFilter = Number(Field(f, 1));
            filter.SchemaName = Field(f, 2);
            filter.IsTableFilterChecked = Field(f, 3) == "1";
            filter.TableFilter = Number(Field(f, 4));
            filter.TablePrefix = Field(f, 5);
            filter.TableSuffix = Field(f, 6);
            filter.TableSubstring = Field(f, 7);
            filter.IsTableTypeFilterChecked = Field(f, 8) == "1";
            filter.TableType = Field(f, 9);
            filter.IsMaxObsFilterChecked = Field(f, 10) == "1";
            filter.MaxObs = Number(Field(f, 11));
            filter.TablePrefixList = new List<string>();
            filter.TableSuffixList = new List<string>();
            filter.TableSubstringList = new List<string>();
            if (filter.IsTableFilterChecked)
            {
                LoadFilterList(filter.TablePrefixList, filter.TablePrefix);
                LoadFilterList(filter.TableSuffixList, filter.TableSuffix);
                LoadFilterList(filter.TableSubstringList, filter.TableSubstring);
            }
            return filter;
        }

        public IDatabaseFilterObject GetFilterObject(IDatabaseConnection connection)
        {
            return connection == null ? null : GetFilterObject(connection.Name, connection.Type);
        }

        public void SaveFilter(string name, string type, IDatabaseFilterObject filter)
        {
            var sb = new StringBuilder();
            object[] fields = {
                filter.IsSchemaFilterChecked ? "1" : "0", filter.SchemaFilter, filter.SchemaName ?? "",
                filter.IsTableFilterChecked ? "1" : "0", filter.TableFilter, filter.TablePrefix ?? "", filter.TableSuffix ?? "", filter.TableSubstring ?? "",
                filter.IsTableTypeFilterChecked ? "1" : "0", filter.TableType ?? "",
                filter.IsMaxObsFilterChecked ? "1" : "0", filter.MaxObs };
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0) sb.Append(Separator);
                sb.Append(Convert.ToString(fields[i], CultureInfo.InvariantCulture));
            }
            Filters[Key(name, type)] = sb.ToString();
            Settings.Default.Save();
        }

        public void DeleteFilter(string name, string type)
        {
            if (Filters.Remove(Key(name, type)))
                Settings.Default.Save();
        }

        /// <summary>Adds the trimmed, non-empty entries of a comma-separated list.</summary>
        public void LoadFilterList(IList<string> list, string filterText)
        {
            if (list == null || string.IsNullOrEmpty(filterText))
                return;
            foreach (string part in filterText.Split(','))
            {
                string entry = part.Trim();
                if (entry.Length > 0)
                    list.Add(entry);
            }
        }

        /// <summary>
        /// A table prefix list: comma-separated entries, '%' only at the end of an entry, and at least one
        /// entry with 3 or more other characters. Empty text sets no filter and is valid.
        /// </summary>
        public bool ValidateFilter(string filterText, out string errorMessage)
        {
            errorMessage = "";
            if (string.IsNullOrEmpty(filterText) || filterText.Trim().Length == 0)
                return true;
            bool longEnough = false;
            foreach (string part in filterText.Split(','))
            {
                string entry = part.Trim();
                int wildcard = entry.IndexOf('%');
                if (wildcard >= 0 && wildcard != entry.Length - 1)
                {
                    errorMessage = Resources.FilterWildcardAtEnd;
                    return false;
                }
                if (entry.TrimEnd('%').Length >= 3)
                    longEnough = true;
            }
            if (!longEnough)
            {
                errorMessage = Resources.FilterTooShort;
                return false;
            }
            return true;
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index] : "";
        }

        private static int Number(string text)
        {
            int n;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }
    }
}
