/*
 * A WPF user control for the server definition dialog. Its Model property reads and writes
 * DataContext, so the config dialog presenter's assignment to Model makes it the binding source
 * for the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views.ConfigDialog
{
    /// <summary>
    /// Interaction logic for ConfigDialogView.xaml
    /// </summary>
    public partial class ConfigDialogView : UserControl, IConfigDialogView
    {
        public ConfigDialogView()
        {
            InitializeComponent();
        }

        #region IConfigDialogView Members

        public object Model
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
    }
}
