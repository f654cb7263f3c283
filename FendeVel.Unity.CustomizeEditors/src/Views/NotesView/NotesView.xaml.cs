namespace FendeVel.Unity.CustomizeEditors.Views.NotesView
{
    using System;
    using System.Collections;
    using System.Windows.Controls;
    using System.Windows;
    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.CustomizeEditors.Objects;
    using System.Windows.Input;
    using Microsoft.Practices.Composite.Events;
    using FendeVel.Unity.Common.Controls.ListViewColumnGeneratingExtension;
    using FendeVel.Unity.Common.Controls.IconListView;

    public partial class NotesView : UserControl, INotesView
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public NotesView()
        {
            InitializeComponent();
            // Selection and focus are set on Loaded because the list has no generated rows before
            // the control is shown.
            Loaded += new RoutedEventHandler(OnLoaded);
        }

        /// <summary>
        /// Only the toolbar receives the commands; the list gets its own data context through
        /// Model.
        /// </summary>
        public object Commands { set { toolbar.DataContext = value; } }

        /// <summary>
        /// Sets the entity model that is populated into the list view control.
        /// </summary>
        /// <value>The Entity model.</value>
        public object Model { set { lvNotes.DataContext = value; } }

        /// <summary>
        /// Handles the Loaded event of the notes list view.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Set the selection on the first row
            if (lvNotes.SelectedIndex == -1)
            {
                // Selecting the first row raises SelectionChanged, so the presenter enables Edit
                // and Delete without a user click. On an empty list the index stays -1.
                lvNotes.SelectedIndex = 0;
            }

            lvNotes.Focus();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the notes list view.
        /// </summary>
        private void OnNoteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                // The event carries the view itself, and handlers read SelectedItems from it.
                SelectionChanged(this, new SelectionEventArgs(this));
            }
        }

        /// <summary>
        /// Event that is occured when double click on list row
        /// </summary>
        public event EventHandler DoubleClickOnRow;

        /// <summary>
        /// Handles the MouseDoubleClick event of the note list view.
        /// </summary>
        private void OnNoteMouseDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            if (DoubleClickOnRow != null)
            {
                // Notify
                DoubleClickOnRow(sender, e);
            }
        }

        /// <summary>
        /// Occurs when note selection has changed.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Gets the selected note list items.
        /// </summary>
        /// <value>Selected items.</value>
        public IList SelectedItems { get { return lvNotes.SelectedItems; } set { } }
    }
}
