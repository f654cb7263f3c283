/*
 * A combo column of AbbrevDescInfo items that adds only its XAML initialisation to the shared
 * behaviour.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    /// <summary>
    /// GenderColumn.xaml 的交互逻辑
    /// </summary>
    public partial class GenderColumn : AbbrevDescInfoComboBoxColumn
    {
        public GenderColumn(IList<AbbrevDescInfo> items)
            : base(items)
        {
            InitializeComponent();
        }
    }
}
