/*
 * Backs the quality knowledge base menu and toolbar with a set of VisualCommand objects whose
 * enabled states are recomputed from the current selection. Selection arrives through
 * SelectedItems, which calls Refresh; SelectedQKBs and SelectedLocales filter it by type, and
 * GetSelectedQKB picks the one knowledge base most handlers act on. Handlers use the admin service
 * for the list of knowledge bases and the locale service for the single opened one, confirm steps
 * through message boxes, resolve dialogs from child Unity containers, and publish aggregator
 * events so other views can react. Opening looks up its root locale on a background worker whose
 * completion posts back to the dispatcher, and Help runs a chain of file-system lookups to find an
 * HTML page to launch.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Exceptions;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.DotNetBlueFusion;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard;
using FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBDialog;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBMakeActiveDlg;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using QKBProperties = FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Commands
{
	/// <summary>
	/// Command holder fed by a selection provider; it holds no knowledge base state of its own
	/// beyond the selection list and the root-locale worker.
	/// </summary>
	public class QKBCommands : ISelectionConsumer<IEntity>, IRefreshable, IDisposable, INotifyPropertyChanged
	{
		#region Fields
		/// <summary>
		/// Logger named after this class's namespace, found by reflection on the declaring type of
		/// the static initializer.
		/// </summary>
		private static readonly FendeVel.Framework.Logging.ILog _log = FendeVel.Framework.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

		private IUnityContainer _container;
		private IEventAggregator _aggregator;
		private ICommands _commands;
		private IIconService _iconSvc;
		private IMessageBoxService _msgSvc;
		private IQKBIconService qkbIconService;
		private IQKBAdminService svcQKBAdmin;
		private IQKBLocaleService svcLocale;

		/// <summary>
		/// Created once in the constructor and reused for every open; GetRootLocaleToOpen skips a
		/// request while a run is in progress, so at most one lookup runs at a time.
		/// </summary>
		private BackgroundWorker getRootLocaleThread = null;

		/// <summary>
		/// Kept non-null because the setter replaces null with an empty list, which lets Refresh
		/// read Count directly.
		/// </summary>
		private List<IEntity> _selectedItems = new List<IEntity>(0);
		#endregion Fields

		public QKBCommands(
			IUnityContainer container,
			IEventAggregator aggregator,
			ICommands commands,
			IIconService iconSvc,
			IQKBAdminService svcQKBAdmin,
			IQKBLocaleService svcLocale,
			IQKBIconService qkbIconService,
			IMessageBoxService msgSvc
		)
		{
			this._container = container;
			this._aggregator = aggregator;
			this._commands = commands;
			this.svcQKBAdmin = svcQKBAdmin;
			this.svcLocale = svcLocale;
			this._iconSvc = iconSvc;
			this._msgSvc = msgSvc;
			this.qkbIconService = qkbIconService;

			// Add is enabled explicitly here and again on every Refresh; the other commands get
			// their states from the first Refresh.
			AddQualityKnowledgeBase = new VisualCommand(ExecuteAdd,
				QKBProperties.Resources.CommandsAddQualityKnowledgeBaseText,
				_iconSvc.GetActionIcon("QkbAdd16.png"),
				QKBProperties.Resources.CommandsAddQualityKnowledgeBaseTooltipText)
			{
				IsEnabled = true
			};

			OpenQualityKnowledgeBase = new VisualCommand(ExecuteOpen,
				QKBProperties.Resources.CommandsOpenQualityKnowledgeBaseText,
				_iconSvc.GetActionIcon("Open16.png"),
				QKBProperties.Resources.CommandsOpenQualityKnowledgeBaseTooltipText);

			CloseQualityKnowledgeBase = new VisualCommand(ExecuteClose,
				QKBProperties.Resources.CommandsCloseQualityKnowledgeBaseText,
				qkbIconService.GetActionIcon("QKBClose16.png"),
				QKBProperties.Resources.CommandsCloseQualityKnowledgeBaseTooltipText);

			ReloadQualityKnowledgeBase = new VisualCommand(ExecuteReload,
					QKBProperties.Resources.CommandsReloadQualityKnowledgeBaseText,
					qkbIconService.GetActionIcon("QKBReload16.png"),
					QKBProperties.Resources.CommandsReloadQualityKnowledgeBaseTooltipText);

			// The only command bound to a key gesture, the Delete key.
			RemoveQualityKnowledgeBase = new VisualCommand(ExecuteRemove,
					QKBProperties.Resources.CommandsRemoveQualityKnowledgeBaseText,
					_iconSvc.GetActionIcon("Remove16.png"),
					QKBProperties.Resources.CommandsRemoveQualityKnowledgeBaseTooltipText,
					new KeyGesture(Key.Delete));

			EditQualityKnowledgeBase = new VisualCommand(ExecuteEdit,
					QKBProperties.Resources.CommandsQualityKnowledgeBasePropertiesText,
					_iconSvc.GetActionIcon("Edit16.png"),
					QKBProperties.Resources.CommandsQualityKnowledgeBasePropertiesTooltipText);

			SaveQualityKnowledgeBase = new VisualCommand(ExecuteSave,
				QKBProperties.Resources.CommandsSaveQualityKnowledgeBaseText,
				_iconSvc.GetActionIcon("Save16.png"),
				QKBProperties.Resources.CommandsSaveQualityKnowledgeBaseTooltipText);

			MakeActiveQualityKnowledgeBase = new VisualCommand(ExecuteMakeActive,
					QKBProperties.Resources.CommandsDefaultQualityKnowledgeBaseText,
					_iconSvc.GetActionIcon("Default16.png"),
					QKBProperties.Resources.CommandsDefaultQualityKnowledgeBaseTooltipText);

			// Created with no icon, so it shows text only.
			MakeActiveForAllUsers = new VisualCommand(ExecuteMakeActiveForAllUsers,
				QKBProperties.Resources.CommandsMakeActiveForAllUsersText,
				null,
				QKBProperties.Resources.CommandsMakeActiveForAllUsersTooltipText);

			// The user name is formatted into the text and tooltip once, when the commands are
			// built.
			MakeActiveForCurrentUser = new VisualCommand(ExecuteMakeActiveForCurrentUser,
				String.Format(QKBProperties.Resources.CommandsMakeActiveForCurrentUserTextFmt, Environment.UserName),
				null,
				String.Format(QKBProperties.Resources.CommandsMakeActiveForCurrentUserTooltipTextFmt, Environment.UserName));

			ExportDefinitions = new VisualCommand(ExecuteExport,
					QKBProperties.Resources.CommandsExportDefinitionsText,
					_iconSvc.GetActionIcon("Export16.png"),
					QKBProperties.Resources.CommandsExportDefinitionsTooltipText);

			ImportDefinitions = new VisualCommand(ExecuteImport,
					QKBProperties.Resources.CommandsImportDefinitionsText,
					_iconSvc.GetActionIcon("Import16.png"),
					QKBProperties.Resources.CommandsImportDefinitionsTooltipText);

			FindInTree = new VisualCommand(ExecuteFind,
					QKBProperties.Resources.CommandFindQKBInLeftPaneText,
					_iconSvc.GetActionIcon("FindIn16.png"),
					QKBProperties.Resources.CommandFindQKBInLeftPaneToolTip);

			Help = new VisualCommand(ExecuteHelp,
					QKBProperties.Resources.CommandsOpenQKBHelpText,
					_iconSvc.GetActionIcon("Help16.png"),
					QKBProperties.Resources.CommandsOpenQKBHelpText);

			// Cancellation support must be on, because CloseCurrentQKB and Dispose call
			// CancelAsync, which a BackgroundWorker rejects otherwise.
			getRootLocaleThread = new BackgroundWorker();
			getRootLocaleThread.WorkerSupportsCancellation = true;
			getRootLocaleThread.DoWork += OnGetRootLocale;
			getRootLocaleThread.RunWorkerCompleted += OnRunGetRootLocaleCompleted;
		}

		#region Properties

		public VisualCommand AddQualityKnowledgeBase { get; private set; }
		public VisualCommand OpenQualityKnowledgeBase { get; private set; }
		public VisualCommand CloseQualityKnowledgeBase { get; private set; }
		public VisualCommand ReloadQualityKnowledgeBase { get; private set; }
		public VisualCommand RemoveQualityKnowledgeBase { get; private set; }
		public VisualCommand EditQualityKnowledgeBase { get; private set; }
		public VisualCommand SaveQualityKnowledgeBase { get; private set; }
		public VisualCommand MakeActiveQualityKnowledgeBase { get; private set; }
		public VisualCommand MakeActiveForAllUsers { get; private set; }
		public VisualCommand MakeActiveForCurrentUser { get; private set; }
		public VisualCommand ExportDefinitions { get; private set; }
		public VisualCommand ImportDefinitions { get; private set; }
		public VisualCommand FindInTree { get; private set; }
		public VisualCommand Help { get; private set; }
		#endregion Properties

		#region Private Methods
		#region CurrentQKB Internal Methods
		/// <summary>
		/// The menu item handler for adding a new quality knowledge base in Explorer
		/// and in an explorer tree node context menu.
		/// </summary>
		private void ExecuteAdd()
		{
			// The child container scopes the new DMSQKB, so the presenter resolved from it
			// receives this instance as its IDMSQKB; the container is disposed once the dialog
			// returns.
			using (IUnityContainer container = _container.CreateChildContainer())
			{
				var qkbItem = new DMSQKB();
				container.RegisterInstance<IDMSQKB>(qkbItem);

				var qkbDetailPresenter = container.Resolve<QKBDialogPresenter>();
				qkbDetailPresenter.Title = QKBProperties.Resources.QualityKnowledgeBaseCommandsAddQKBTitle;

				// Only a confirmed dialog adds the knowledge base and publishes QKBAddedEvent; on
				// cancel the new object is simply dropped.
				if (qkbDetailPresenter.Show())
				{
					svcQKBAdmin.AddQKB(qkbItem);
					this._aggregator.GetEvent<QKBAddedEvent>().Publish(qkbItem);
				}
			}
		}

		/// <summary>
		/// That's a method for double-clicking behavior of QKB and QKB locale tree node.
		/// </summary>
		private void ExecuteOpen()
		{
			// Works when either a knowledge base or one of its locales is selected; for a locale,
			// the locale's owning knowledge base is used.
			IDMSQKB selQKB = GetSelectedQKB();

			if (!svcQKBAdmin.ExistsOnDisk(selQKB))
			{
				_msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenUnexistedQKBPromtMsgFmt, selQKB.Name),
											QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenUnexistedQKBPromtTitle,
											MessageBoxButton.OK,
											MessageBoxImage.Hand);
			}
			else
			{
				// Read permission is refreshed and checked before anything else; without it a
				// warning is shown and nothing changes.
				if (!HasPermissionToOpen(selQKB)) { return; }

				// ReallyWantToOpen may save and close the knowledge base that is open now; a false
				// result leaves that one open and stops here.
				if (ReallyWantToOpen(selQKB))
				{
					// Lock and edit flags are refreshed right before the checks, so the warnings
					// below reflect the disk state now and not the state when the tree was built.
					svcQKBAdmin.RefreshIsLockedByAnotherProcess(selQKB);
					svcQKBAdmin.RefreshHasPermissionToEdit(selQKB);

					// Both the locked and the read-only cases only warn; the open below runs in
					// either case.
					if (selQKB.IsLockedByAnotherProcess)
					{
						_msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenLockedQKBPromtMsgFmt, selQKB.Path),
											QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenLockedQKBPromtTitle,
											MessageBoxButton.OK,
											MessageBoxImage.Exclamation);
					}
					else if (!selQKB.HasPermissionToEdit)
					{
						_msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenReadonlyQKBPromtMsgFmt, selQKB.Path),
											QKBProperties.Resources.AccessDeniedDialogTitle,
											MessageBoxButton.OK,
											MessageBoxImage.Exclamation);
					}

					bool qkbOpened = svcLocale.OpenQKB(selQKB);

					if (qkbOpened)
					{
						// fire event...
						this._aggregator.GetEvent<QKBOpenedEvent>().Publish(selQKB);

						// With a locale selected, its details view is shown directly; otherwise
						// the root locale is looked up in the background and selected in the tree
						// when the lookup completes.
						if (SelectedLocales.Count > 0)
						{
							var remainQKBLocale = SelectedLocales[0];

							var newContainer = _container.CreateChildContainer();
							// Registering the locale as IEntity lets the details presenter
							// resolved from this container receive it.
							newContainer.RegisterInstance<IEntity>(remainQKBLocale);

							//this is the detail view.
							var detailLayoutPresenter = newContainer.Resolve<IQKBLocaleDetailsPresenter>();

							//this causes the details view area to switch to the new detail view we just created.
							_aggregator.GetEvent<ShowDetailsEvent>().Publish(detailLayoutPresenter);

							Refresh();
						}
						else
						{
							GetRootLocaleToOpen(selQKB);
						}
					}
				}
			}
		}

		/// <summary>
		/// A selected knowledge base takes precedence over a selected locale, so a selection of a
		/// locale of Q1 plus knowledge base Q2 yields Q2; an empty selection yields null.
		/// </summary>
		private IDMSQKB GetSelectedQKB()
		{
			IDMSQKB currQKB = null;
			if (SelectedQKBs.Count > 0)
			{
				currQKB = SelectedQKBs[0];
			}
			else if (SelectedLocales.Count > 0)
			{
				currQKB = SelectedLocales[0].QKB;
			}
			return currQKB;
		}

		private bool HasPermissionToOpen(IDMSQKB qkb)
		{
			svcQKBAdmin.RefreshHasPermissionToRead(qkb);

			if (!qkb.HasPermissionToRead)
			{
				_msgSvc.Show(QKBProperties.Resources.ExpandQKBNoPermissionWarningMessage,
									QKBProperties.Resources.AccessDeniedDialogTitle,
									MessageBoxButton.OK,
									MessageBoxImage.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true without asking when nothing is open, when qkbToOpen is null, or when the
		/// one to open has the same ID as the open one.
		/// </summary>
		private bool ReallyWantToOpen(IDMSQKB qkbToOpen)
		{
			// if we have a current opened qkb and the qkbToOpen is not null and not equals to the
			// current opened one, then we ask the user if he wants to really want to open it
			IDMSQKB currOpenedQKB = svcLocale.CurrentQKB;
			if ((qkbToOpen != null) && (currOpenedQKB != null)
					&& currOpenedQKB.ID != qkbToOpen.ID)
			{

				// With unsaved changes: Yes saves and then closes; a save vetoed through
				// PreviewQKBSavedEvent returns false and keeps the old one open; No closes without
				// saving; Cancel, or any other result, returns false.
				if (svcLocale.IsCurrentQKBDirty)
				{
					MessageBoxResult msgResult = _msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenQKBCloseDirtyQKBPromtMsgFmt, qkbToOpen.Name, currOpenedQKB.Name, currOpenedQKB.Name),
																										QKBProperties.Resources.Save,
																										MessageBoxButton.YesNoCancel,
																										MessageBoxImage.Exclamation);

					// did the user pressed cancel? Then we don't open the new one
					if (msgResult == MessageBoxResult.Yes)
					{
						bool reloadQKB = false;
						if (!SaveQKB(reloadQKB))
						{
							return false;
						}
						// close it
						CloseCurrentQKB();
						return true;
					}
					else if (msgResult == MessageBoxResult.No)
					{
						// close it
						CloseCurrentQKB();
						return true;
					}

					return false;
				}
				else
				{
					// Without unsaved changes: OK closes the open one and returns true, and Cancel
					// returns false with nothing closed.
					MessageBoxResult msgResult = _msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenOnlyQKBPromtMsgFmt, currOpenedQKB.Name, qkbToOpen.Name),
																										QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenQKBTitle,
																										MessageBoxButton.OKCancel,
																										MessageBoxImage.Exclamation);

					// did the user pressed cancel? Then we don't open the new one
					if (MessageBoxResult.OK == msgResult)
					{
						CloseCurrentQKB();
					}
					return msgResult == MessageBoxResult.OK;
				}
			}
			else
			{
				return true;
			}
		}

		private void CloseCurrentQKB()
		{
			// A pending root-locale lookup is cancelled first so its result is not opened after
			// this close; OnRunGetRootLocaleCompleted also checks IsOpened as a second guard.
			if (getRootLocaleThread.IsBusy)
			{
				getRootLocaleThread.CancelAsync();
			}

			// Captured before CloseQKB so the preview event and the closed event both carry the
			// same object.
			IDMSQKB currQKB = svcLocale.CurrentQKB;

			// Listeners get PreviewQKBClosedEvent while the knowledge base is still open and
			// QKBClosedEvent only after CloseQKB has returned.
			_aggregator.GetEvent<PreviewQKBClosedEvent>().Publish(currQKB);

			using (new WaitCursor())
			{
				svcLocale.CloseQKB();
			}

			_aggregator.GetEvent<QKBClosedEvent>().Publish(currQKB);
		}

		#region Async get root locale to open
		private void GetRootLocaleToOpen(IDMSQKB qkbToOpen)
		{
			// A request made while a lookup is already running is dropped, not queued.
			if (!getRootLocaleThread.IsBusy)
			{
				getRootLocaleThread.RunWorkerAsync(qkbToOpen);
			}
		}

		/// <summary>
		/// Runs on the worker thread; cancellation is checked only after GetRootLocale returns, so
		/// a cancel never interrupts the lookup itself but marks its result as cancelled.
		/// </summary>
		private void OnGetRootLocale(object sender, DoWorkEventArgs e)
		{
			using (new WorkingInBackgroundCursor())
			{
				e.Result = svcLocale.GetRootLocale(e.Argument as IDMSQKB);
			}

			if (getRootLocaleThread.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		private void OnRunGetRootLocaleCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The order of the checks matters: reading Result on completion event arguments throws
			// when the run was cancelled or failed, so Cancelled and Error are tested first.
			// IsOpened drops a result whose knowledge base was closed while the lookup ran.
			if (!e.Cancelled && e.Error == null && e.Result is IQKBLocale
					&& svcLocale.IsOpened((e.Result as IQKBLocale).QKB))
			{
				// Posts OpenQKB to a later pass of the dispatcher at Normal priority, handing the
				// locale over as the single argument of the OpenEntity delegate.
				Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new OpenEntity(OpenQKB), e.Result);
			}
		}

		/// <summary>
		/// Signature matching the one-argument BeginInvoke call above.
		/// </summary>
		private delegate void OpenEntity(object obj);
		/// <summary>
		/// Ignores anything that is not a locale, so a stray argument does nothing.
		/// </summary>
		private void OpenQKB(object qkb)
		{
			if (!(qkb is IQKBLocale)) { return; }

			IQKBLocale qkbLocale = qkb as IQKBLocale;

			var newContainer = _container.CreateChildContainer();
			newContainer.RegisterInstance<IEntity>(qkbLocale);

			//this is the root node. Actually, qkbLocale contains child nodes
			//that we will find to be displayed in admin tree.
			//But root should be shown initially.
			_aggregator.GetEvent<FindInAdminTreeEvent>().Publish(qkbLocale);

			// Refresh recomputes the command states now that the knowledge base is open, which
			// turns Open off and Close, Reload, Export and Import on for it.
			Refresh();
		}
		#endregion
		/**
		 * 
		 * This execute is used to close opened QKB. Not locale. So there will be only one QKBClosedEvent,
		 * regardless how many locales were opened previously. It's a good idea not to call it "Close".
		 */
		private void ExecuteClose()
		{
			IDMSQKB currOpenedQKB = svcLocale.CurrentQKB;

			// Only an unsaved knowledge base prompts: Yes saves and closes unless the save is
			// vetoed, No closes and discards the changes, and Cancel keeps it open.
			if (svcLocale.IsCurrentQKBDirty)
			{
				MessageBoxResult msgResult = _msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsUnloadDirtyQKBPromptMsgFmt, svcLocale.CurrentQKB.Name),
																									QKBProperties.Resources.QualityKnowledgeBaseCommandsUnloadQKBPromptTitle,
																									MessageBoxButton.YesNoCancel,
																									MessageBoxImage.Exclamation);
				if (msgResult == MessageBoxResult.Yes)
				{
					bool reloadQKB = false;
					if (!SaveQKB(reloadQKB))
					{
						return;
					}
				}
				else if (msgResult == MessageBoxResult.Cancel)
				{
					return;
				}
			}

			CloseCurrentQKB();

			Refresh();
		}

		private void ExecuteReload()
		{
			// Only publishes the request; subscribers of QKBRequireReloadedEvent do the actual
			// reload.
			_aggregator.GetEvent<QKBRequireReloadedEvent>().Publish(svcLocale.CurrentQKB);

			Refresh();
		}
		#endregion CurrentQKB

		/// <summary>
		/// Subscribers of PreviewQKBSavedEvent share one CancelEventArgs and can set Cancel to veto
		/// the save; then false is returned and nothing is written. Every caller in this class
		/// passes false, so Save runs rather than SaveAndReload.
		/// </summary>
		private bool SaveQKB(bool reloadQKB)
		{
			// send out event...
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			_aggregator.GetEvent<PreviewQKBSavedEvent>().Publish(new KeyValuePair<IDMSQKB, CancelEventArgs>(svcLocale.CurrentQKB, cancelEventArgs));

			if (cancelEventArgs.Cancel)
			{
				return false;
			}

			using (new WaitCursor())
			{
				if (reloadQKB)
				{
					svcLocale.SaveAndReload();
				}
				else
				{
					svcLocale.Save();
				}

				return true;
			}
		}

		private void ExecuteRemove()
		{
			// A null selection fails CanRemove, so the permission message also covers an empty
			// selection.
			IDMSQKB qkb = GetSelectedQKB();
			if (!CanRemove(qkb))
			{
				_msgSvc.Show(QKBProperties.Resources.EditQKBNoPermissionWarningMessage, QKBProperties.Resources.QKBDialogPresenterErrorLabel, MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			MessageBoxResult msgResult = _msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsDeleteSingleText, qkb.Name),
																								QKBProperties.Resources.QualityKnowledgeBaseCommandsDeletePromptTitle,
																								MessageBoxButton.YesNo,
																								MessageBoxImage.Exclamation);
			if (msgResult == MessageBoxResult.Yes)
			{
				// An open knowledge base is closed first, through CloseCurrentQKB, so its close
				// events fire before the removal.
				if (svcLocale.IsOpened(qkb))
				{
					CloseCurrentQKB();
				}

				bool success = svcQKBAdmin.RemoveQKB(qkb);

				// only on success we publish the event
				if (success)
				{
					_aggregator.GetEvent<QKBDeletedEvent>().Publish(qkb);
				}
			}
		}

		/// <summary>
		/// Private knowledge bases can always be removed by their user; shared ones need permission
		/// to write system settings. Null yields false.
		/// </summary>
		private bool CanRemove(IDMSQKB qkb)
		{
			return qkb != null && (qkb.IsPrivate || svcQKBAdmin.CanWriteSystemSettings);
		}

		private void ExecuteEdit()
		{
			IDMSQKB qkb = GetSelectedQKB();
			// ContinueToEdit may save and close the knowledge base if it is open; a false result
			// cancels the edit.
			if (!ContinueToEdit(qkb))
			{
				return;
			}

			using (IUnityContainer container = _container.CreateChildContainer())
			{
				// The generic type is inferred from the declared type of qkb, so the instance is
				// registered as IDMSQKB, the type the dialog presenter depends on.
				container.RegisterInstance(qkb);

				var qkbDetailPresenter = container.Resolve<QKBDialogPresenter>();
				qkbDetailPresenter.Title = QKBProperties.Resources.QualityKnowledgeBaseCommandsEditQKBTitle;

				if (qkbDetailPresenter.Show())
				{
					// A confirmed dialog edits the object in place, so saving the whole list
					// persists the change before QKBModifiedEvent is published.
					svcQKBAdmin.SaveQKBs();

					this._aggregator.GetEvent<QKBModifiedEvent>().Publish(qkb);
				}
			}

			Refresh();
		}

		/// <summary>
		/// Open with unsaved changes: Yes saves and closes, No closes and discards, and Cancel
		/// stops. Open and clean: Yes closes and No stops. Not open: true. Any other result falls
		/// through to the final return true.
		/// </summary>
		private bool ContinueToEdit(IDMSQKB qbk)
		{
			if (svcLocale.IsOpened(qbk) && svcLocale.IsCurrentQKBDirty)
			{
				MessageBoxResult msgResult = _msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsEditDirtyQKBPromptMsgFmt, qbk.Name),
																										QKBProperties.Resources.QualityKnowledgeBaseCommandsEditQKBPromptTitle,
																										MessageBoxButton.YesNoCancel,
																										MessageBoxImage.Exclamation);
				switch (msgResult)
				{
					case MessageBoxResult.Yes:
						bool reloadQKB = false;
						if (!SaveQKB(reloadQKB)) { return false; }
						CloseCurrentQKB();
						return true;

					case MessageBoxResult.No:
						CloseCurrentQKB();
						return true;

					case MessageBoxResult.Cancel:
						return false;

					default:
						break;
				}
			}
			else if (svcLocale.IsOpened(qbk))
			{
				MessageBoxResult msgResult = _msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsEditQKBPromptMsgFmt, qbk.Name),
					QKBProperties.Resources.QualityKnowledgeBaseCommandsEditQKBPromptTitle,
					MessageBoxButton.YesNo,
					MessageBoxImage.Exclamation);

				switch (msgResult)
				{
					case MessageBoxResult.Yes:
						CloseCurrentQKB();
						return true;

					case MessageBoxResult.No:
						return false;
				}
			}

			// not yet opened
			return true;
		}

		/// <summary>
		/// The result is not needed here; Refresh then disables Save once the knowledge base is no
		/// longer dirty.
		/// </summary>
		private void ExecuteSave()
		{
			bool reloadQKB = false;
			SaveQKB(reloadQKB);
			Refresh();
		}

		private void ExecuteMakeActive()
		{
			// GetSelectedQKB is called again for each use below; each call rebuilds its answer
			// from the same selection, so all of them return the same knowledge base.
			if (!svcQKBAdmin.ExistsOnDisk(GetSelectedQKB()))
			{
				_msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsOpenUnexistedQKBPromtMsgFmt, GetSelectedQKB().Name),
											QKBProperties.Resources.AccessDeniedDialogTitle,
											MessageBoxButton.OK,
											MessageBoxImage.Hand);
			}
			else
			{
				using (IUnityContainer container = _container.CreateChildContainer())
				{
					// Private knowledge bases are switched for the current user after a
					// confirmation; shared ones go through the make-active dialog.
					if (GetSelectedQKB().IsPrivate)
					{
						MakeActiveForPrivateQKB(container, GetSelectedQKB());
					}
					else
					{
						MakeActiveForPublicQKB(container, GetSelectedQKB());
					}
				}
			}

			// Runs whether or not anything changed, so the MakeActive state follows the new
			// IsActiveForCurrentUser value.
			Refresh();
		}

		private void MakeActiveForPrivateQKB(IUnityContainer container, IDMSQKB QKBPM)
		{
			if (!QKBPM.IsPrivate)
			{
				return;
			}

			MessageBoxResult msgResult = _msgSvc.Show(QKBProperties.Resources.PrivateQKBMakeActiveMessage, QKBProperties.Resources.PrivateQKBMakeActiveDialogTitle, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

			if (msgResult == MessageBoxResult.Cancel)
			{
				return;
			}

			// The flag is set first, so ClearDefault receives the knowledge base that keeps its
			// active state while the others are cleared, and SaveQKBs then persists the whole
			// list.
			QKBPM.IsActiveForCurrentUser = true;

			//If make one QKB active, all others should be inactive
			svcQKBAdmin.ClearDefault(QKBPM);
			svcQKBAdmin.SaveQKBs();
		}

		private void MakeActiveForPublicQKB(IUnityContainer container, IDMSQKB QKBPM)
		{
			if (QKBPM.IsPrivate)
			{
				return;
			}

			// Registered so the dialog presenter resolved from this container receives the
			// knowledge base; changes are saved only when the dialog returns true.
			container.RegisterInstance<IDMSQKB>(QKBPM);

			QKBMakeActiveDlgPresenter qkbMakeActiveDlgPresenter = container.Resolve<QKBMakeActiveDlgPresenter>();
			qkbMakeActiveDlgPresenter.Title = QKBProperties.Resources.QualityKnowledgeBaseCommandsMakeActiveQKBTitle;

			if (qkbMakeActiveDlgPresenter.Show())
			{
				svcQKBAdmin.SaveQKBs();
			}
		}

		private void ExecuteMakeActiveForAllUsers()
		{
		}

		private void ExecuteMakeActiveForCurrentUser()
		{
		}

		private void ExecuteExport()
		{
			// Save is enabled only when the open knowledge base has unsaved changes (see Refresh),
			// so this blocks export until those are saved.
			if (SaveQualityKnowledgeBase.IsEnabled)
			{
				this._msgSvc.Show(QKBProperties.Resources.ExportDefintionsForDirtyQKBWarningDlgMessage, QKBProperties.Resources.ExportDefintionsForDirtyQKBWarningDlgTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			using (IUnityContainer container = _container.CreateChildContainer())
			{
				// Exactly one selected locale is handed to the wizard as a locale; otherwise the
				// first selected knowledge base is registered as IDMSQKB.
				if (SelectedLocales.Count == 1)
				{
					IQKBLocale qkbLocale = SelectedLocales[0];
					container.RegisterInstance(qkbLocale);
				}
				else
				{
					IDMSQKB qkb = SelectedQKBs[0];
					container.RegisterInstance<IDMSQKB>(qkb);
				}

				ExportWizardPresenter exportWizardPresenter = null;
				using (new WaitCursor())
				{
					exportWizardPresenter = container.Resolve<ExportWizardPresenter>();
				}
				// Making the main window the owner keeps the wizard on top of it.
				exportWizardPresenter.Owner = Application.Current.MainWindow;
				exportWizardPresenter.Show();
			}
		}


		private void ExecuteImport()
		{
			// Same unsaved-changes guard as export, using the enabled state of Save.
			if (SaveQualityKnowledgeBase.IsEnabled)
			{
				this._msgSvc.Show(QKBProperties.Resources.ImportDefintionsForDirtyQKBWarningDlgMessage, QKBProperties.Resources.ImportDefintionsForDirtyQKBWarningDlgTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			using (IUnityContainer container = _container.CreateChildContainer())
			{
				ImportWizardPresenter importWizardPresenter = null;
				IDMSQKB selQKB = GetSelectedQKB();

				using (new WaitCursor())
				{
					importWizardPresenter = container.Resolve<ImportWizardPresenter>();
					// The wizard imports into the directory of the selected knowledge base.
					importWizardPresenter.TargetQKBPath = selQKB.Path;
				}

				importWizardPresenter.Owner = Application.Current.MainWindow;

				try
				{
					// Listeners get PreviewQKBImportedEvent before the wizard can change anything.
					this._aggregator.GetEvent<PreviewQKBImportedEvent>().Publish(selQKB);

					importWizardPresenter.Show();

					// A knowledge base active for the application is reloaded in the shared engine
					// after the import, so the running session picks up the new definitions.
					if (selQKB.IsActiveForApp)
					{
						UnityBlueFusionSingleton.Reload();
					}
				}
				finally
				{
					//notify RaftPME //whether or not selQKB gender is changed
					_aggregator.GetEvent<QKBImportedEvent>().Publish(new QKBImportedEventArgs(selQKB, importWizardPresenter.IsHasAffected));
				}
			}
		}

		private void ExecuteFind()
		{
			// One event per selected knowledge base; Refresh enables Find only for exactly one, so
			// normally a single event is sent.
			foreach (IDMSQKB currQKB in SelectedQKBs)
			{
				this._aggregator.GetEvent<FindInAdminTreeEvent>().Publish(currQKB);
			}
		}

		/// <summary>
		/// Opens the help document of the selected quality knowledge base.
		/// </summary>
		private void ExecuteHelp()
		{
			// Nothing happens with an empty selection.
			IDMSQKB qkb = GetSelectedQKB();
			if (qkb == null)
				return;

			// An empty qkbPath means "not found yet"; each later lookup stage runs only while it
			// is still empty, and the first stage that finds a file wins.
			string qkbPath = "";//Path could be UNC format.
			string helpFileName = "qltykb1000.html";
			string helpFileNameForCommonQKB = "QKB_PD.html";
			// Matches paths that begin with a drive letter and colon, such as C:\data\kb; UNC
			// paths like \\server\share skip the inst.meta and install-folder checks and go
			// straight to the folder searches.
			Regex r = new Regex("^([a-zA-Z]:){1}(\\S|\\s)*$");
			bool isMatch = r.IsMatch(qkb.Path);
			if (isMatch)
			{
				#region If QKB directory is actually a directory not an UNC format
				//Explanation:
				//If it's from shared location or other machines, then I can not get inst.meta.
				//This way it is more strict. If it is from other sources, product should not
				//make any decision hereby.
				string metaDataFile = qkb.Path + "\\inst.meta";
				// For C:\data\kb the root is C:\, which is compared against the drive names below
				// and used to build the install-folder path.
				string qkbRoot = Directory.GetDirectoryRoot(qkb.Path); //for most of cases, its drive name. never forget drive
				if (File.Exists(metaDataFile))
				{
					bool isQKBOnLocalDrive = false;
					// The root is compared case-insensitively with each ready drive; a network
					// drive, or a root not found among the drives, leaves isQKBOnLocalDrive false
					// and skips reading inst.meta.
					DriveInfo[] drives = DriveInfo.GetDrives();
					foreach (DriveInfo drive in drives)
					{
						if (drive.IsReady && (String.Compare(drive.Name, qkbRoot, true) == 0))
						{
							isQKBOnLocalDrive = (drive.DriveType == DriveType.Network) ? false : true;
							break;
						}
					}
					//On network drive, if current user has access to the drive, it can decides if inst.meta can be accessed.
					//To reduce complexity, just take it as non-local drive
					if (isQKBOnLocalDrive)
					{
						try
						{
							//try to open 'inst.meta' to check if它and ‘qkbPath\qkb_name’ is in pair
							using (StreamReader sr = new StreamReader(metaDataFile))
							{
								string line;
								while ((line = sr.ReadLine()) != null)
								{
									// Keys are matched case-insensitively at the start of the
									// line, and the text after the first '=' is the value. For
									// "HELP_LOCATION = D:\docs\ " the value is trimmed to
									// D:\docs\, trailing slashes are cut to D:\docs, and one
									// backslash is added back, giving D:\docs\.
									if (line.StartsWith("HELP_LOCATION", StringComparison.CurrentCultureIgnoreCase))
									{
										int equalPos = line.IndexOf('=');
										if (equalPos != -1)
										{
											//I'd rather get target file this way since some file may not from VA/FIN
											qkbPath = line.Substring(equalPos + 1);
											qkbPath = qkbPath.Trim();
											qkbPath = qkbPath.TrimEnd('\\', '/'); //cut off ending '\' or '/' 
											qkbPath += "\\"; //add a '\' to end
										}
									}
									else if (line.StartsWith("HELP_NAME", StringComparison.CurrentCultureIgnoreCase))
									{
										int equalPos = line.IndexOf('=');
										if (equalPos != -1)
										{
											helpFileName = line.Substring(equalPos + 1);
											helpFileName = helpFileName.Trim();
										}
									}
								}
								// With a location found, the named help file is tried first and
								// the common file second; the common path is kept even if it does
								// not exist, and the final existence check reports it.
								if (!String.IsNullOrEmpty(qkbPath))
								{
									string helpFile = qkbPath + helpFileName;
									//firstly try xxx_help.html
									//Q: Why not try .chm? explorer can not open chm file form Web server.
									if (!File.Exists(helpFile))
									{
										//secondly try normal QKB_PD.html
										helpFile = qkbPath + helpFileNameForCommonQKB;
									}
									qkbPath = helpFile;
								}
							}
						}
						catch (Exception ex)
						{
							//if inst.meta is corrupted. or content in incorreted format
							//error may occurs. Application should catch this.
						}
					}
				}
				else
				{
					//if the qkb comes from VA/FIN, it should has its qkb_help_*.html
					string possibleHtmlPath = String.Format(@"{0}Program Files\FendeVel\QKB\CI\{1}\doc\html\{2}", qkbRoot, qkb.Name, helpFileName);
					if (File.Exists(possibleHtmlPath))
					{
						qkbPath = possibleHtmlPath;
					}
				}
				#endregion
			}

			if (string.IsNullOrEmpty(qkbPath))
			{
				//if qkb is not from VA/FIN, then search for common help file
				string helpFolder = qkb.Path + "\\Help";
				// Second stage: each direct subfolder of the knowledge base's Help folder is
				// searched for the help file.
				qkbPath = GetFirstHelpFile(helpFileName, helpFolder);
			}

			if (string.IsNullOrEmpty(qkbPath))
			{
				//Start searching target folder in alternative location
				//the actual file location is "e:/"
				DirectoryInfo parentInfo = new DirectoryInfo(qkb.Path);
				if (parentInfo.Parent != null)
				{
					//2.The target folder shall be "e:/doc", and find "qkb_help_*.html"
					string helpFolder = String.Format(@"{0}\doc", parentInfo.Parent.FullName);
					qkbPath = GetFirstHelpFile(helpFileName, helpFolder);
				}
			}

			if (string.IsNullOrEmpty(qkbPath))
			{
				//probably the Help is integrated in one HTML file, and locate "Guide/QKB*" directory which contains the file 
				//, but not as the same level as CI or QKB.
				for (DirectoryInfo parentInfo = new DirectoryInfo(qkb.Path); parentInfo != null; parentInfo = parentInfo.Parent)
				{
					if (parentInfo.Name.Equals("qkb", StringComparison.CurrentCultureIgnoreCase))
					{
						string helpFolder = String.Format(@"{0}\doc", parentInfo.FullName);
						qkbPath = GetFirstHelpFile(helpFileName, helpFolder);
						break;
					}
				}
			}

			// Every stage can leave a path that does not exist, so existence is checked once more
			// before launching.
			if (string.IsNullOrEmpty(qkbPath) || !File.Exists(qkbPath))
			{
				_msgSvc.Show(String.Format(QKBProperties.Resources.QualityKnowledgeBaseCommandsNonexistedQKBHelpPromtMsgFmt, qkb.Name),
											QKBProperties.Resources.QualityKnowledgeBaseCommandsQKBHelpErrorTitle,
											MessageBoxButton.OK,
											MessageBoxImage.Hand);
			}
			else
			{
				try
				{
					// Launched with the Open verb so the program registered for the file type
					// shows it.
					Process proc = new Process();
					proc.StartInfo.FileName = qkbPath;
					proc.StartInfo.Verb = "Open";
					proc.Start();
				}
				catch (Win32Exception e)
				{
					if (e.NativeErrorCode == 2)
						_msgSvc.Show(QKBProperties.Resources.QualityKnowledgeBaseCommandsFailLaunchQKBHelpMsg + "\r\n\r\n" + e.ToString(),
												QKBProperties.Resources.QualityKnowledgeBaseCommandsQKBHelpErrorTitle,
												MessageBoxButton.OK,
												MessageBoxImage.Hand);
					else if (e.NativeErrorCode == 5)
						_msgSvc.Show(QKBProperties.Resources.QualityKnowledgeBaseCommandsFailLaunchUnauthorizedQKBHelpMsg + "\r\n\r\n" + e.ToString(),
												QKBProperties.Resources.QualityKnowledgeBaseCommandsQKBHelpErrorTitle,
												MessageBoxButton.OK,
												MessageBoxImage.Hand);
					else
						_msgSvc.Show(QKBProperties.Resources.QualityKnowledgeBaseCommandsLaunchingErrorQKBHelpMsg + "\r\n\r\n" + e.ToString(),
												QKBProperties.Resources.QualityKnowledgeBaseCommandsQKBHelpErrorTitle,
												MessageBoxButton.OK,
												MessageBoxImage.Hand);

				}
				catch (Exception e)
				{
					_msgSvc.Show(QKBProperties.Resources.QualityKnowledgeBaseCommandsLaunchingErrorQKBHelpMsg + "\r\n\r\n" + e.ToString(),
											QKBProperties.Resources.QualityKnowledgeBaseCommandsQKBHelpErrorTitle,
											MessageBoxButton.OK,
											MessageBoxImage.Hand);
				}
			}
		}

		/// <summary>
		/// Searches only the direct subfolders of helpFolder, not the folder itself or deeper
		/// levels, and returns the first match in the order GetDirectories gives; an empty string
		/// means the folder is missing or no match was found.
		/// </summary>
		private string GetFirstHelpFile(string helpFileName, string helpFolder)
		{
			string qkbHelpPath = string.Empty;
			if (Directory.Exists(helpFolder))
			{
				string[] folders = Directory.GetDirectories(helpFolder);
				foreach (string folder in folders)
				{
					string helpFile = String.Format(@"{0}\{1}", folder, helpFileName);
					if (File.Exists(helpFile))
					{
						qkbHelpPath = helpFile;
						break;
					}
				}
			}
			return qkbHelpPath;
		}

		#endregion Private Methods

		#region ISelectionConsumer<IEntity> Members

		public List<IEntity> SelectedItems
		{
			// Guards against a null field so callers always get a list.
			get { return this._selectedItems ?? new List<IEntity>(0); }
			set
			{
				// Each new selection recomputes every command state.
				this._selectedItems = value ?? new List<IEntity>(0);
				// when the selection changes, enable/disable commands
				Refresh();
			}
		}

		/// <summary>
		/// The value is ignored; the command states depend only on the selection and the services.
		/// </summary>
		public bool IsActive { set { } }

		/// <summary>
		/// Rebuilt from the selection on every read, so each Count or index access below builds a
		/// new filtered list.
		/// </summary>
		private IList<IDMSQKB> SelectedQKBs
		{
			get
			{
				IList<IDMSQKB> selectedFolders = new List<IDMSQKB>();

				if (_selectedItems != null)
				{
					foreach (IEntity item in _selectedItems)
					{
						if (item is IDMSQKB)
						{
							selectedFolders.Add(item as IDMSQKB);
						}
					}
				}

				return selectedFolders;
			}
		}

		/// <summary>
		/// Same filtering as SelectedQKBs, keeping only locales.
		/// </summary>
		private IList<IQKBLocale> SelectedLocales
		{
			get
			{
				IList<IQKBLocale> selectedFolders = new List<IQKBLocale>();

				if (_selectedItems != null)
				{
					foreach (IEntity item in _selectedItems)
					{
						if (item is IQKBLocale)
						{
							selectedFolders.Add(item as IQKBLocale);
						}
					}
				}

				return selectedFolders;
			}
		}
		#endregion ISelectionConsumer<IEntity> Members

		#region IRefreshable Members

		public bool Refresh(params object[] refreshParams)
		{
			int selCount = _selectedItems.Count;

			bool isOneQKBSelected = (SelectedQKBs.Count == 1);
			bool isOneQKBLocaleSelected = (SelectedLocales.Count == 1);

			// True when exactly one knowledge base or exactly one locale is selected; with one of
			// each it is still true and GetSelectedQKB picks the knowledge base. Because &&
			// short-circuits, the GetSelectedQKB dereferences below run only when this is true, so
			// they never see null.
			bool isLevel0ElementsSelected = isOneQKBSelected || isOneQKBLocaleSelected;

			bool hasCurWritePerm = this.svcQKBAdmin.CanWriteSystemSettings;

			this.AddQualityKnowledgeBase.IsEnabled = true;
			// Open and Close are opposites for a single selection: an unopened knowledge base
			// enables Open, while an opened one enables Close and Reload.
			this.OpenQualityKnowledgeBase.IsEnabled = (isLevel0ElementsSelected && !svcLocale.IsOpened(GetSelectedQKB()));
			this.CloseQualityKnowledgeBase.IsEnabled = this.ReloadQualityKnowledgeBase.IsEnabled = (isLevel0ElementsSelected && !this.OpenQualityKnowledgeBase.IsEnabled);

			this.EditQualityKnowledgeBase.IsEnabled = (isLevel0ElementsSelected && !GetSelectedQKB().IsLockedByAnotherProcess);//visible at any time except when being locked by another process.
			// Needs the selection to be the open knowledge base and that knowledge base to be
			// dirty; export and import use this flag to detect unsaved changes.
			this.SaveQualityKnowledgeBase.IsEnabled = this.CloseQualityKnowledgeBase.IsEnabled && this.svcLocale.IsCurrentQKBDirty;//Save requires Open first.
			// A shared knowledge base can always be made active through the dialog; a private one
			// only while it is not yet active for the current user.
			this.MakeActiveQualityKnowledgeBase.IsEnabled = (isLevel0ElementsSelected && (!GetSelectedQKB().IsPrivate || !GetSelectedQKB().IsActiveForCurrentUser));

			// Removal is allowed only for a knowledge base that is neither locked by another
			// process nor open.
			this.RemoveQualityKnowledgeBase.IsEnabled = (isLevel0ElementsSelected && !GetSelectedQKB().IsLockedByAnotherProcess && !svcLocale.IsOpened(GetSelectedQKB()));

			// Export and import need the selected knowledge base to be open and not locked by
			// another process.
			this.ExportDefinitions.IsEnabled = (isLevel0ElementsSelected && svcLocale.IsOpened(GetSelectedQKB()) && !GetSelectedQKB().IsLockedByAnotherProcess);
			this.ImportDefinitions.IsEnabled = (isLevel0ElementsSelected && svcLocale.IsOpened(GetSelectedQKB()) && !GetSelectedQKB().IsLockedByAnotherProcess);

			this.FindInTree.IsEnabled = isOneQKBSelected;
			this.Help.IsEnabled = isLevel0ElementsSelected;

			return true;
		}
		#endregion IRefreshable Members

		#region IDisposable Members
		public void Dispose()
		{
			// A running lookup is cancelled and both handlers are detached, so a lookup that
			// finishes later cannot call back into this object.
			if (getRootLocaleThread.IsBusy)
			{
				getRootLocaleThread.CancelAsync();
			}

			getRootLocaleThread.DoWork -= OnGetRootLocale;
			getRootLocaleThread.RunWorkerCompleted -= OnRunGetRootLocaleCompleted;
		}
		#endregion IDisposable Members

		#region INotifyPropertyChanged Members
#pragma warning disable 67
		public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 67
		#endregion
	}
}
