/*
 * Code-behind for the list's data grid. It restores the column layout from user settings on
 * creation, writes it back on unload or when asked, and raises DefaultAction on a left
 * double-click with exactly one selected row. Model and Commands are write-only setters that set
 * the DataContext of the whole control and of the menu, respectively.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBListView
{
    public partial class QualityKnowledgeBasesListView : UserControl
    {
        /// <summary>
        /// The presenter subscribes to this; it carries the single selected item.
        /// </summary>
        public event DefaultActionEventHandler DefaultAction;

        public QualityKnowledgeBasesListView()
        {
            InitializeComponent();

            // Override to enable Delete shortcut key
            list.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));

            // The layout string read here is the one SaveLayout writes.
            DataGridHelper.DeserializeLayout(list, Settings.Default.ListViewLayout);

            // Making DataGrid follow system date/currency/number format
            DataGridHelper.ApplySystemCulture(list);
        }

        public object Model
        {
            set { DataContext = value; }
        }

        public object Commands
        {
            set { menu.DataContext = value; }
        }

        /// <summary>
        /// Called both from Unloaded and from the presenter's Dispose, so the layout may be saved
        /// twice. Each call also saves every user setting, including the dialog's remembered
        /// folder.
        /// </summary>
        public void SaveLayout()
        {
            // Only save when the columns exist and have a valid display index
            if (list.Columns.Count > 0 && list.Columns[0].DisplayIndex != -1)
            {
                Settings.Default.ListViewLayout = DataGridHelper.SerializeLayout(list);
                Settings.Default.Save();
            }
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DefaultAction != null && e.ChangedButton == MouseButton.Left)
            {
                IList list = this.list.SelectedItems;

                // Double-clicks with several rows selected are ignored: with two rows selected, no
                // event is raised.
                if (list.Count == 1)
                {
                    DefaultAction(this, new DefaultActionEventArgs(list[0]));
                }
            }
        }

        private void List_Unloaded(object sender, RoutedEventArgs e)
        {
            SaveLayout();
        }
    }
}
