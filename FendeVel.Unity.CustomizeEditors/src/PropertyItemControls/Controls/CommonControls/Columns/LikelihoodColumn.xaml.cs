/*
 * A combo column whose fixed choices come from EnumHelper.LikeliHood.
 */
using System.Linq;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Utils;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    /// <summary>
    /// LikelihoodColumn.xaml 的交互逻辑
    /// </summary>
    public partial class LikelihoodColumn : PromptComboBoxColumn
    {
        public LikelihoodColumn()
        {
            InitializeComponent();
            // Each entry's index is its position in EnumHelper.LikeliHood. Select is lazy, so the
            // entities are rebuilt each time the source is enumerated.
            this.ItemsSource = EnumHelper.LikeliHood.Select(item => new GridEntity(item, "Likelihood", EnumHelper.LikeliHood.IndexOf(item)));
        }
    }
}
