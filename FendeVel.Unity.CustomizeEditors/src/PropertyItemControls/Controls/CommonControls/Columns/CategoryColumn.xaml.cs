/*
 * An AbbrevDescInfo combo column whose drop-down lists only available entries, sorted by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    /// <summary>
    /// CategoryColumn.xaml 的交互逻辑
    /// </summary>
    public partial class CategoryColumn : AbbrevDescInfoComboBoxColumn
    {
        public CategoryColumn(IList<AbbrevDescInfo> items)
            : base(items)
        {
            InitializeComponent();
        }

        protected override IList<GridEntity> GetItemsSource()
        {
            // The base filter on the cache flag is kept, and the OrderBy on the entity's Name is
            // added, so the choices appear alphabetically whatever order the list arrived in.
            return itemsCache.Where(pair => pair.Value).OrderBy(pair => pair.Key.Name).Select(pair => pair.Key).ToList();
        }
    }
}
