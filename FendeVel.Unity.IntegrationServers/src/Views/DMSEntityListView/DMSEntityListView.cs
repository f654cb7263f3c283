/*
 * Lists runnable jobs in a data grid with a toolbar and menu, and keeps the user's column layout
 * between sessions. The constructor restores the layout from application settings, and the
 * Unloaded handler saves it back. Selection, double-click, load and unload are passed on to
 * listeners as events. IsRunEnabled and ShowLoadedCount together decide which of the two status
 * elements, loaded or running, is visible.
 */
using FendeVel.Unity.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;


namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityListView
{
    /// <summary>
    /// Interaction logic for DmsEntityListView.xaml
    /// </summary>
    public partial class DMSEntityListView : UserControl, IDMSEntityListView
    {
        /// <summary>
        /// Registered without metadata, so its default is false and it has no change callback; the
        /// visibility logic lives only in the CLR setter below.
        /// </summary>
        public static readonly DependencyProperty IsRunEnabledProperty = DependencyProperty.Register("IsRunEnabled", typeof(bool), typeof(DMSEntityListView));

        public DMSEntityListView()
        {
            InitializeComponent();

            Common.Miscellaneous.DataGridHelper.DeserializeLayout(list, Properties.Settings.Default.DMSEntityListViewLayout);
            // Binds Delete to a command that does nothing, so the key is consumed here instead of
            // removing rows from the grid.
            list.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));

            ShowLoadedCount = false;
        }

        /// <summary>
        /// One object serves both the toolbar and the menu; the getter reads it back from the
        /// toolbar only.
        /// </summary>
        public object Commands { get { return toolbar.DataContext; } set { toolbar.DataContext = value; menu.DataContext = value; } }
        public object ViewDataContext { get { return DataContext; } set { DataContext = value; } }
        public IEnumerable Model { get { return list.ItemsSource; } set { list.ItemsSource = value; } }
        /// <summary>
        /// WPF bindings and styles call SetValue directly and skip this setter, so the visibility
        /// switch runs only when the property is assigned in code. ShowLoadedCount is read only
        /// here, so it must be set before IsRunEnabled to take effect. With IsRunEnabled false, a
        /// true ShowLoadedCount shows the loaded element and a false one hides both.
        /// </summary>
        public bool IsRunEnabled
        {
            get { return (bool)GetValue(IsRunEnabledProperty); }
            set
            {
                SetValue(IsRunEnabledProperty, value);

                if (value)
                {
                    loaded.Visibility = Visibility.Collapsed;
                    running.Visibility = Visibility.Visible;
                }
                else if (ShowLoadedCount)
                {
                    loaded.Visibility = Visibility.Visible;
                    running.Visibility = Visibility.Collapsed;
                }
                else
                {
                    loaded.Visibility = Visibility.Collapsed;
                    running.Visibility = Visibility.Collapsed;
                }
            }
        }
        public bool ShowLoadedCount { get; set; }

        public event DefaultActionEventHandler DefaultAction;
        public event SelectionEventHandler SelectionChanged;
        /// <summary>
        /// Every item in the grid must be a DMSRunnablePM, because the foreach casts each one. The
        /// getter returns a new list, so changing it does not alter the grid's selection.
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                List<Objects.DMSRunnablePM> selected = new List<Objects.DMSRunnablePM>();
                foreach (Objects.DMSRunnablePM job in list.SelectedItems)
                {
                    selected.Add(job);
                }
                return selected;
            }
            // Matches by Name rather than by reference, so a selection taken before ItemsSource
            // was replaced with new objects still maps onto the new rows. Every row that shares a
            // selected name is selected.
            set
            {
                list.SelectedItems.Clear();
                foreach (Objects.DMSRunnablePM job in value)
                {
                    foreach (Objects.DMSRunnablePM source in list.ItemsSource)
                    {
                        if (source.Name == job.Name)
                        {
                            list.SelectedItems.Add(source);
                        }
                    }
                }
            }
        }

        private void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionEventArgs(this.SelectedItems));
            }
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DefaultAction != null && e.ChangedButton == MouseButton.Left)
            {
                IList selected = list.SelectedItems;

                // Fires only for a left-button double-click with exactly one row selected; with
                // several rows selected nothing happens.
                if (selected.Count == 1)
                {
                    DefaultAction(this, new DefaultActionEventArgs(selected[0]));
                }
            }
        }

        private void Expander_Click(object sender, RoutedEventArgs e)
        {
            list.UpdateLayout();
        }

        public event EventHandler ViewLoaded;
        public event EventHandler ViewUnloaded;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewLoaded != null)
            {
                ViewLoaded(this, EventArgs.Empty);
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // DisplayIndex -1 is the unassigned value, so the layout is saved only once columns
            // exist and have been placed in the grid. This keeps an empty grid from overwriting
            // the stored layout.
            if (list.Columns.Count > 0 && list.Columns[0].DisplayIndex != -1)
            {
                Properties.Settings.Default.DMSEntityListViewLayout = Common.Miscellaneous.DataGridHelper.SerializeLayout(list);
                Properties.Settings.Default.Save();
            }

            if (ViewUnloaded != null)
            {
                ViewUnloaded(this, EventArgs.Empty);
            }
        }
    }
}
