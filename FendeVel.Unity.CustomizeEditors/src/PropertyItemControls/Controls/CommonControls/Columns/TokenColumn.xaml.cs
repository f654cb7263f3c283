/*
 * A string combo column for replacement tokens, which adds only its XAML initialisation.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    /// <summary>
    /// TokenColumn.xaml 的交互逻辑
    /// </summary>
    public partial class TokenColumn : StringComboBoxColumn
    {
        public TokenColumn(IList<string> items) : base(items)
        {
            InitializeComponent();
        }
    }
}
