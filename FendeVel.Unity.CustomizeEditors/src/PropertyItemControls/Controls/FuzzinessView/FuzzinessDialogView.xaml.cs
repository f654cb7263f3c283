/*
 * Code-behind for the fuzziness dialog's view. Its two write-only setters are driven by the
 * presenter: one selects a tab by index, the other locks the nested custom view's tabs.
 */
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView
{
    /// <summary>
    /// Interaction logic for FuzzinessDialogView.xaml
    /// </summary>
    public partial class FuzzinessDialogView : UserControl
    {
        public FuzzinessDialogView()
        {
            InitializeComponent();
        }

        public int SelectedTabIndex
        {
            set
            {
                this.tabs.SelectedIndex = value;
            }
        }

        public bool IsCustomTabEnable
        {
            set
            {
                // Each tab's content is disabled rather than the TabItem itself, so the tab
                // headers stay selectable while their controls are locked.
                foreach (TabItem item in this.customVeiw.tabs.Items)
                {
                    ((UIElement)item.Content).IsEnabled = value;
                }
            }
        }
    }
}
