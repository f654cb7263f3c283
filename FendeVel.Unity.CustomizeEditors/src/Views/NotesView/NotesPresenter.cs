using FendeVel.Framework.Extensions.CollectionExtensions;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.CustomizeEditors.Controls.TablePropertyAndValue;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Views.NotesView.NoteEditDialogView;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.BlueFusionPP;
using System.Windows;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.NotesView
{
    /// <summary>
    /// Presenter for the notes view.
    /// </summary>
    public class NotesPresenter : INotesPresenter
    {
        /// <summary>
        /// view
        /// </summary>
        protected INotesView view;

        /// <summary>
        /// Unity container
        /// </summary>
        protected IUnityContainer container;

        /// <summary>
        /// Message box service
        /// </summary>
        protected IMessageBoxService svcMsg;

        /// <summary>
        /// Icon service
        /// </summary>
        private IIconService svcIcons;

        /// <summary>
        /// CustomizeIcons service
        /// </summary>
        private ICustomizeIconService svcCustomizeIcons;

        /// <summary>
        /// aggregator
        /// </summary>
        private IEventAggregator aggregator;

        /// <summary>
        /// Active item
        /// </summary>
        private IEntity activeItem;

        /// <summary>
        /// Note list
        /// </summary>
        public ObservableCollection<INoteEntity> ListPM { get; private set; }

        /// <summary>
        /// New note command
        /// </summary>
        public VisualCommand NewNote { get; private set; }

        /// <summary>
        /// Edit note command
        /// </summary>
        public VisualCommand Edit { get; private set; }

        /// <summary>
        /// Delete note command
        /// </summary>
        public VisualCommand Delete { get; private set; }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="container">Unity container</param>
        /// <param name="aggregator">Event aggregator</param>
        /// <param name="svcMsg">Message box service</param>
        /// <param name="svcIcons">Icon service</param>
        /// <param name="svcCustomizeIcons">CustomizeIcon service</param>
        /// <param name="view">View</param>
        /// <param name="commands">Commands</param>
        public NotesPresenter(IUnityContainer container, IEventAggregator aggregator, IMessageBoxService svcMsg, IIconService svcIcons, ICustomizeIconService svcCustomizeIcons,
            INotesView view, ICommands commands)
        {
            this.container = container;
            this.svcMsg = svcMsg;
            this.aggregator = aggregator;
            this.view = view;
            this.svcIcons = svcIcons;
            this.svcCustomizeIcons = svcCustomizeIcons;

            // Commands are created before the view gets this presenter as its toolbar data
            // context, so the toolbar bindings find NewNote, Edit and Delete already set.
            InitCommands(commands);
            this.view.Commands = this;
            // The list is created only after the view is wired, yet nothing binds to ListPM until
            // ActiveItem assigns view.Model.
            ListPM = new ObservableCollection<INoteEntity>();

            // View events
            view.SelectionChanged += new SelectionEventHandler(OnSelectionChanged);
            // A double-click on a row runs the same path as the Edit command, including its
            // empty-selection guard.
            view.DoubleClickOnRow += new EventHandler(OnDoubleClickOnRow);
        }

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        /// <param name="commands">Commands</param>
        private void InitCommands(ICommands commands)
        {
            // Create commands
            NewNote = new VisualCommand(ExecuteNewNote, "New Note…", svcCustomizeIcons.GetIcon("NewNote.png"), "New Note…");
            // New Note needs no selection, so it starts enabled; Edit and Delete wait for
            // OnSelectionChanged.
            NewNote.IsEnabled = true;
            Edit = new VisualCommand(ExecuteEdit, "Edit…", svcCustomizeIcons.GetIcon("Edit.png"), "Edit…");
            Edit.IsEnabled = false;
            // Delete reuses the shared command's text, icon and tooltip so it looks like the
            // application-wide Delete.
            Delete = new VisualCommand(ExecuteDelete, commands.Delete.Text, commands.Delete.Icon, commands.Delete.ToolTip);
            Delete.IsEnabled = false;
        }

        /// <summary>
        /// Refresh data
        /// </summary>
        public void Refresh()
        {
            // Throws if ActiveItem was set to null. ListPM is cleared first, so each call
            // leaves only the two notes of the current item.
            string name = activeItem.Name;
            ListPM.Clear();
            ListPM.Add( new NoteEntity(Environment.UserName, DateTime.Now, name + ":Note1"));
            ListPM.Add( new NoteEntity(Environment.UserName, DateTime.Now, name + ":Note2"));

            // Count is computed from ListPM, so listeners are told to re-read it after every
            // change to the list.
            FirePropertyChanged("Count");
        }

        /// <summary>
        /// Save changes
        /// </summary>
        /// <returns>True if save was successful</returns>
        public bool Save()
        {
            return true;
        }

        /// <summary>
        /// Add a new note
        /// </summary>
        private void ExecuteNewNote()
        {
            NoteEditDialogPresenter dialog = container.Resolve<NoteEditDialogPresenter>();
            // A view that is not a DependencyObject yields a null owner, leaving the dialog
            // unparented.
            dialog.Owner = System.Windows.Window.GetWindow(view as DependencyObject);
            // A note is added only when the dialog confirms; Count is raised either way.
            if (dialog.Show())
            {
                ListPM.Add(new NoteEntity(Environment.UserName, DateTime.Now, dialog.Note));
            }

            FirePropertyChanged("Count");
        }

        /// <summary>
        /// Edit a note
        /// </summary>
        private void ExecuteEdit()
        {
            // No rows selected
            if (0 >= view.SelectedItems.Count)
            {
                return;
            }

            // Only the first selected row is edited when several are selected.
            INoteEntity item = (INoteEntity)view.SelectedItems[0];
            NoteEditDialogPresenter dialog = container.Resolve<NoteEditDialogPresenter>();
            dialog.Owner = System.Windows.Window.GetWindow(view as DependencyObject);
            dialog.Title = "Edit Note";
            dialog.Note = item.Note;
            if (dialog.Show())
            {
                // Editing restamps the note with the current user and time, replacing the original
                // author.
                item.UserName = Environment.UserName;
                item.ModifyDate = DateTime.Now;
                item.Note = dialog.Note;
            }
        }
        
        /// <summary>
        /// note delete
        /// </summary>
        private void ExecuteDelete()
        {
            // No rows selected
            if (0 >= view.SelectedItems.Count)
            {
                return;
            }

            // The selection is copied first because removing items from ListPM changes
            // view.SelectedItems while it is being enumerated.
            IList<INoteEntity> deleteItems = new List<INoteEntity>();
            foreach (INoteEntity selectedItem in view.SelectedItems)
            {
                deleteItems.Add(selectedItem);
            }

            foreach (INoteEntity deleteItem in deleteItems)
            {
                ListPM.Remove(deleteItem);
            }

            FirePropertyChanged("Count");
            
        }

        /// <summary>
        /// Handles the SelectionChanged event of the view.
        /// </summary>
        /// <param name="source">Event source</param>
        /// <param name="e">Event arguments</param>
        private void OnSelectionChanged(object source, SelectionEventArgs e)
        {

            // Enabling depends on whether the list has any rows, not on the selection, so Edit and
            // Delete stay enabled while rows exist even with nothing selected.
            if (0 < ListPM.Count)
            {
                Edit.IsEnabled = true;
                Delete.IsEnabled = true;
            }
            else
            {
                Edit.IsEnabled = false;
                Delete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Handles the DoubleClickOnRow event of the view.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnDoubleClickOnRow(object sender, EventArgs e)
        {
            ExecuteEdit();
        }

        /// <summary>
        /// Gets or sets the edit item.
        /// </summary>
        /// <value>The edit item.</value>
        public IEntity ActiveItem { get { return activeItem; } set { activeItem = value; Refresh(); view.Model = this; } }

        /// <summary>
        /// View
        /// </summary>
        public object View { get { return view; } }

        /// <summary>
        /// Number of notes in the list.
        /// </summary>
        public int Count { get { return ListPM.Count; } }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="name">Property name</param>
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

    }
}
