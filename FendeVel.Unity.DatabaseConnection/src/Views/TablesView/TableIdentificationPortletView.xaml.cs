/*
 * Exposes the control's DataContext as an ITable Model for its XAML bindings. Reading Model casts
 * directly, so a DataContext that is non-null and not an ITable throws InvalidCastException.
 */
using FendeVel.Unity.Common.Objects;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    /// <summary>
    /// TableIdentification.xaml 的交互逻辑
    /// </summary>
    public partial class TableIdentificationPortletView : UserControl, ITableIdentificationPortletView
    {
        public TableIdentificationPortletView()
        {
            this.InitializeComponent();
        }

        public ITable Model
        {
            get
            {
                return (ITable)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
