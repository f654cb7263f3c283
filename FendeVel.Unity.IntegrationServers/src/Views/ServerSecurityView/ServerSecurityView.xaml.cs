/*
 * Code-behind for a WPF control with two lists, one of participants and one of permissions. It
 * maps the view model onto DataContext and exposes each list's selected items. It raises its own
 * events when the control loads or either list's selection changes.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.Common;

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
    public partial class ServerSecurityView : UserControl, IServerSecurityView
    {
        #region Constructors

        public ServerSecurityView()
        {
            InitializeComponent();
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Getting and setting the model go straight to DataContext, so the bindings in the markup
        /// resolve against whatever model is set here.
        /// </summary>
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public event EventHandler ViewLoaded;

        #endregion

        #region Participants

        /// <summary>
        /// Returns the list control's own SelectedItems collection, so it always reflects the
        /// current selection.
        /// </summary>
        public IList SelectedParticipants
        {
            get { return _participants.SelectedItems; }
        }

        public event EventHandler<SelectionEventArgs> ParticpantSelectionChanged;

        #endregion

        #region Permissions

        public IList SelectedPermissions
        {
            get { return _permissions.SelectedItems; }
        }

        public event EventHandler<SelectionEventArgs> PermissionsSelectionChanged;

        #endregion

        #region Event Handling

        /// <summary>
        /// Passes on the whole current selection of the participants list, not just the items added
        /// or removed by this change.
        /// </summary>
        void _participants_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ParticpantSelectionChanged != null)
            {
                ParticpantSelectionChanged(this, new SelectionEventArgs(SelectedParticipants));
            }
        }

        /// <summary>
        /// Passes on the whole current selection of the permissions list, in the same way as the
        /// participants handler.
        /// </summary>
        void _permissions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PermissionsSelectionChanged != null)
            {
                PermissionsSelectionChanged(this, new SelectionEventArgs(SelectedPermissions));
            }
        }

        /// <summary>
        /// Raises ViewLoaded with empty event args when the control's Loaded event fires.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewLoaded != null)
            {
                ViewLoaded(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
