/*
 * A menu user control whose Commands live in its DataContext, so the XAML resolves bindings
 * against the root commands; the getter returns null when DataContext holds another type.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView
{
    /// <summary>
    ///     Interaction logic for DhConnectionsMenu.xaml
    /// </summary>
    public partial class DhConnectionsMenu : UserControl
    {
        public DhConnectionsMenu()
        {
            InitializeComponent();
        }

        public ICommands Commands
        {
            get { return DataContext as ICommands; }
            set { DataContext = value; }
        }
    }
}
