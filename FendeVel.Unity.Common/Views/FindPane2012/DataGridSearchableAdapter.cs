/*
 * Implements find-next over a grid's items. FindNext walks from the row after the selection,
 * wrapping round, and selects and scrolls to the first item that IsMatch accepts. Subclasses may
 * override IsMatch; by default it calls the static Matches.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// Searches the rows of a grid: a row matches when its text or one of its readable text, number or enum
    /// properties holds the text, ignoring case.
    /// </summary>
    public class DataGridSearchableAdapter : ISearchable
    {
        private readonly DataGrid grid;

        public DataGridSearchableAdapter(DataGrid grid)
        {
            this.grid = grid;
        }

        public static bool Matches(object item, string text)
        {
            // Null items and empty search text never match.
            if (item == null || string.IsNullOrEmpty(text))
            {
                return false;
            }
            // Only readable properties without indexers are read. A getter that throws yields null
            // and is skipped, and ToString is checked last.
            var values = item.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                && (p.PropertyType == typeof(string) || p.PropertyType.IsPrimitive || p.PropertyType.IsEnum))
                .Select(p => { try { return Convert.ToString(p.GetValue(item, null)); } catch (Exception) { return null; } })
                .Concat(new[] { item.ToString() });
            return values.Any(v => v != null && v.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        protected virtual bool IsMatch(object item, string text)
        {
            return Matches(item, text);
        }

        public bool FindNext(string text)
        {
            int count = grid.Items.Count;
            // With no selection SelectedIndex is -1, so the walk begins at row 0.
            int start = grid.SelectedIndex;
            for (int i = 1; i <= count; i++)
            {
                // Adding count keeps the index non-negative. For example, with count 5 and start 3
                // the rows visited are 4, 0, 1, 2, 3, ending on the selected row.
                object item = grid.Items[(start + i + count) % count];
                if (IsMatch(item, text))
                {
                    grid.SelectedItem = item;
                    grid.ScrollIntoView(item);
                    return true;
                }
            }
            return false;
        }
    }
}
