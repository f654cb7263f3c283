using System;
using System.Windows.Controls;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// Searches the rows of a grid that shows a tree: a tree row matches by its name, any other row as in a plain grid.
    /// </summary>
    public class TreeGridSearchableAdapter : DataGridSearchableAdapter
    {
        public TreeGridSearchableAdapter(DataGrid grid)
            : base(grid)
        {
        }

        protected override bool IsMatch(object item, string text)
        {
            var treeItem = item as ITreeGridItemPM;
            if (treeItem != null)
            {
                return !string.IsNullOrEmpty(text) && treeItem.Name != null
                    && treeItem.Name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
            return base.IsMatch(item, text);
        }
    }
}
