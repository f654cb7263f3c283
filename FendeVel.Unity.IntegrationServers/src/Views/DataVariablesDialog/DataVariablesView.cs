/*
 * Tabbed control behind the data-and-variables presenter. Tabs are added to, removed from and
 * looked up in tabControl's Items, and Model maps to DataContext.
 */
using System;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog
{
    /// <summary>
    /// Interaction logic for DataVariablesView.xaml
    /// </summary>
    public partial class DataVariablesView : UserControl, IDataVariablesView
    {
        public DataVariablesView()
        {
            InitializeComponent();
        }

        public Object Model { get { return DataContext; } set { DataContext = value; } }

        public void AddTab(TabItem tab)
        {
            tabControl.Items.Add(tab);
        }
        public void RemoveTab(TabItem tab)
        {
            tabControl.Items.Remove(tab);
        }
        public Boolean ContainsTab(TabItem tab)
        {
            // Contains compares by reference, so only the TabItem instance that was actually added
            // counts as present.
            return tabControl.Items.Contains(tab);
        }
    }
}
