/*
 * Presents a dialog that lists users, and optionally groups, fetched from the authentication
 * server, and hands back the picked rows as server entities through SelectedMembers. The
 * constructor wires the view's Loaded, DefaultAction and SelectionChanged events. On the first
 * load the presenter sets up the find toolbar's service from saved settings, fills the candidate
 * collection and sorts it by Name. OK refuses an empty selection, and Membership opens a user or
 * group membership dialog for a single selected row. On dispose, the find options and history are
 * written back to the application settings, so the next dialog starts with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.Unity;
using FendeVel.Unity.AuthenticationServiceClientManager.PresentationModels;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.UserMembershipDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.GroupMembershipDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.FindToolBar;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.Utils;
using FendeVel.Unity.Common.Views.AuthServerDialogs;
using FendeVel.Unity.Common.Services;
using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;


namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.SelectMembersDialog
{
	public class SelectMembersDialogPresenter :
		AbstractDialogPresenter,
		IDMSelectMembersDialogPresenter
	{
		#region Fields

		private ISelectMembersView _view;
		private IFindToolBarPresenter _find;
		private IAuthenticationServerService _server;
		private IUnityContainer _container;
		private ObservableCollection<IAuthItemPM> _memberPMs;

		#endregion

		#region Constructors

		public SelectMembersDialogPresenter(ISelectMembersView view, IFindToolBarPresenter find,
			IAuthenticationServerService server, IIconService svcIcons, IUnityContainer container)
			: base(container)
		{
			_view = view;
			_find = find;
			_server = server;
			_container = container;

			// Puts the find toolbar's F3 and Shift+F3 key bindings on this dialog's view. If the
			// view is not a UIElement, nothing is added.
			_find.AddInputBindings(_view);

			_memberPMs = new ObservableCollection<IAuthItemPM>();

			// HandleSelectionChanged later enables this command only when exactly one row is
			// selected. ExecuteMembership relies on that when it reads SelectedItems[0].
			Membership = new VisualCommand(ExecuteMembership,
				Resources.SelectMembersDialogPresenterMembershipText,
				svcIcons.GetActionIcon("Membership16.png"), Resources.SelectMembersDialogPresenterMembershipToolTip);

			Label = Resources.SelectMembersDialogPresenterLabel;
			// By default groups are listed but the public group and the users group are left out.
			// HandleLoaded reads these flags only when the view first loads, so callers must
			// change them before then.
			AreGroupsShown = true;
			IsPublicGroupShown = false;
			IsUsersGroupShown = false;
			OneNotSelectedErrorMessage = Resources.SelectMembersDialogPresenterSelectionErrorText;

			Title = Resources.SelectMembersDialogPresenterTitle;
			Height = 550d;

			OK.Text = Resources.SelectMembersDialogPresenterAddText;

			_view.Model = this;
			_view.Loaded += HandleLoaded;
			_view.DefaultAction += HandleDefaultAction;
			_view.SelectionChanged += HandleSelectionChanged;

			Content = view;

			HelpBook = HelpBooks.Codes;
			HelpFile = "dfAS_AddMembersDlg.html";
		}
		
		#endregion

		#region Event Handlers

		private void HandleLoaded(object source, EventArgs e)
		{
			// Unsubscribing first means the candidate list is built once. A second run would
			// append every user and group again as duplicate rows.
			_view.Loaded -= HandleLoaded;

			InitializeFindService();

			string error;
			// Users are always requested. Groups are requested only if AreGroupsShown is true and
			// the user call left error null, so the single message below reports whichever call
			// failed.
			IList<IAuthServerUser> users = _server.GetUsers(out error);

			foreach (IAuthServerUser user in users)
			{
				_memberPMs.Add(new AuthItemPM(user));
			}

			if (AreGroupsShown && error == null)
			{
				IList<IAuthServerGroup> groups = _server.GetGroups(out error);

				foreach (IAuthServerGroup group in groups)
				{
					// A group must pass both tests to be added. With IsPublicGroupShown and
					// IsUsersGroupShown both false, a group with IsPublic or IsUsers true is
					// skipped, and only ordinary groups get through.
					if (!group.IsPublic || IsPublicGroupShown)
					{
						if (!group.IsUsers || IsUsersGroupShown)
						{
							_memberPMs.Add(new AuthItemPM(group));
						}
					}
				}
			}

			// The server's error text is formatted into the resource message and shown over this
			// dialog's window. Any rows already added stay in the list.
			if (error != null)
			{
				IMessageBoxService m = _container.Resolve<IMessageBoxService>();
				string caption = string.Format(Resources.SelectMembersDialogPresenterErrorRetrievingCandidatesText, error);

				m.Show(AsWindow(), caption,
						Resources.SelectMembersDialogPresenterErrorRetrievingCandidatesTitle,
						MessageBoxButton.OK, MessageBoxImage.Error);
			}

			// The sort is set on the collection's default view rather than on _memberPMs itself.
			// Rows show in ascending Name order while the collection keeps its insertion order.
			ICollectionView lv = CollectionViewSource.GetDefaultView(_memberPMs);
			lv.SortDescriptions.Clear();
			lv.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
		}

		private void HandleDefaultAction(object source, DefaultActionEventArgs e)
		{
			// A double-click accepts the dialog only when OK is currently enabled. Otherwise the
			// event is ignored.
			if (OK.IsEnabled)
			{
				OK.Execute(null);
			}
		}

		private void HandleSelectionChanged(object source, SelectionEventArgs e)
		{
			Membership.IsEnabled = e.SelectedItems.Count == 1;
		}
		#endregion

		#region IMemberSelect2DialogPresenter Members
		/// <summary>
		/// Gets or sets the selection mode.
		/// </summary>
		public SelectionMode SelectionMode {
			get { return _view.SelectionMode; }
			set { _view.SelectionMode = value; }
		}

		/// <summary>
		/// Gets or sets the non-selection error message.
		/// </summary>
		public string OneNotSelectedErrorMessage { get; set; }

		/// <summary>
		/// Label under the Select Members dialog's title.
		/// </summary>
		public string Label { get; set; }

		public bool AreGroupsShown { get; set; }
		public bool IsUsersGroupShown { get; set; }
		public bool IsPublicGroupShown { get; set; }
		public new HelpBooks HelpBook { get { return base.HelpBook; } set { base.HelpBook = value; } }
		public new string HelpFile { get { return base.HelpFile; } set { base.HelpFile = value; } }

		/// <summary>
		/// Rebuilt on every read from the view's current selection, mapping each row's presentation
		/// model to its underlying entity. No selection gives an empty list, which ExecuteOK checks
		/// for.
		/// </summary>
		public IList<IAuthServerEntity> SelectedMembers
		{
			get
			{
				IList selections = _view.SelectedItems;

				var selEntities = new List<IAuthServerEntity>();

				foreach (IAuthItemPM pm in selections)
				{
					selEntities.Add(pm.Entity);
				}

				return selEntities;
			}
		}

		public ObservableCollection<IAuthItemPM> MemberCandidatePMs
		{
			get { return _memberPMs; }
		}

		public object FindToolBar
		{
			get { return _find.View; }
		}

		public VisualCommand Membership { get; private set; }

		#endregion

		#region Methods

		private void ExecuteMembership()
		{
			// The entity is tried as a user first, then as a group; an entity of any other type
			// does nothing. Either dialog is owned by the window hosting this view, so it opens
			// over this dialog.
			var memberPM = _view.SelectedItems[0] as IAuthItemPM;

			var selectedUser = memberPM.Entity as IAuthServerUser;
			if (selectedUser.IsNotNull())
			{
				IDMUserMembershipDialogPresenter dlg = _container.Resolve<IDMUserMembershipDialogPresenter>();
				dlg.Owner = Window.GetWindow(_view as DependencyObject);
				dlg.User = selectedUser;

				dlg.Show();
			}
			else
			{
				var selectedGroup = memberPM.Entity as IAuthServerGroup;
				if (selectedGroup.IsNotNull())
				{
					IDMGroupMembershipDialogPresenter dlg = _container.Resolve<IDMGroupMembershipDialogPresenter>();
					dlg.Owner = Window.GetWindow(_view as DependencyObject);
					dlg.Group = selectedGroup;

					dlg.Show();
				}
			}
		}

		/// <summary>
		/// An empty selection shows OneNotSelectedErrorMessage and returns before base.ExecuteOK,
		/// so the dialog stays open.
		/// </summary>
		protected override void ExecuteOK()
		{
			if (SelectedMembers.Count == 0)
			{
				_container.Resolve<IMessageBoxService>().Show(AsWindow(), OneNotSelectedErrorMessage,
					Resources.SelectMembersDialogPresenterSelectionErrorTitle,
					MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			base.ExecuteOK();
		}

		protected override void Dispose()
		{
			base.Dispose();

			// FindStyle is stored as the enum member's name, which InitializeFindService turns
			// back with Enum.Parse. The history is saved as a new list built from
			// PreviousFindStrings.
			Settings.Default.FindIsCaseSensitive = _find.FindService.IsCaseSensitive;
			Settings.Default.FindIsTrimmed = _find.FindService.IsTrimmed;
			Settings.Default.FindStyle = Enum.GetName(typeof(FindStyles), _find.FindService.FindStyle);
			Settings.Default.FindStringHistory = new System.Collections.Generic.List<string>(_find.FindService.PreviousFindStrings);
			Settings.Default.Save();
		}

		#endregion

		#region Methods To Access Properties
		/// <summary>
		/// Gives the find service the text it searches for each row: name, description and type, in
		/// that order. The source is expected to be an IAuthItemPM row.
		/// </summary>
		private string[] GetValues(object source)
		{
			IAuthItemPM item = source as IAuthItemPM;

			return new[]
			       	{
			       		item.Name,
			       		item.Description,
			       		item.Type
			       	};
		}

		#endregion

		#region Private Methods
		private void InitializeFindService()
		{
			// Points the find service at this view and its row values, then restores the saved
			// options. Enum.Parse throws if the stored FindStyle is not a FindStyles name.
			_find.FindService.FindInView = _view;
			_find.FindService.ValuesGetter = GetValues;
			_find.FindService.IsCaseSensitive = Settings.Default.FindIsCaseSensitive;
			_find.FindService.IsTrimmed = Settings.Default.FindIsTrimmed;
			_find.FindService.FindStyle = (FindStyles)Enum.Parse(typeof(FindStyles), Settings.Default.FindStyle);

			// Saved history is appended to PreviousFindStrings only when a list was stored.
			if (Settings.Default.FindStringHistory != null)
			{
				foreach (string item in Settings.Default.FindStringHistory)
				{
					_find.FindService.PreviousFindStrings.Add(item);
				}
			}
		}
		#endregion

		#region IDMSelectMembersDialogPresenter

		/// <summary>
		/// Explicit interface members expose the base dialog's OK and Help commands through
		/// IDMSelectMembersDialogPresenter.
		/// </summary>
		ButtonCommand IDMSelectMembersDialogPresenter.OK	{	get { return OK; } }
			
		ButtonCommand IDMSelectMembersDialogPresenter.Help { get { return Help; } }
		#endregion
	}
}
