/*
 * Builds a context menu whose content is loaded from its XAML by InitializeComponent.
 */
using System.Windows.Controls;


namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    /// <summary>
    /// Interaction logic for DataModelTableViewContextMenu.xaml
    /// </summary>
    public partial class DataModelTableViewContextMenu : ContextMenu
    {
        public DataModelTableViewContextMenu()
        {
            this.InitializeComponent();
        }
    }
}
