/*
 * Acts as the root node of the administration tree for quality knowledge bases. It loads one
 * QKBItemPM per entry in the admin service's QKBs list, then keeps those children in step with QKB
 * events from the event aggregator by adding, removing, refreshing or resetting the matching
 * child. Tree selection sets selectedItemType, the toolbar and the shared QKBCommands'
 * SelectedItems, and the ContextMenu getter later reads selectedItemType to choose a menu bound to
 * the same commands. Errors from populating the tree come back through PopulateExceptionCallback
 * and are shown in a message box. Dispose removes every subscription the constructor makes, so the
 * two lists must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels.Tree;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.QualityKnowledgeBases;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Directives;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBItemContextMenus;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBListView;
using System.Windows.Threading;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBToolBar;
using System.Threading;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.View;
using System.Windows;
using FendeVel.Unity.Common.Miscellaneous;


namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
	public class QKBItemsRootPM : AbstractTreeViewItemPM<IDMSQKB>, IAdministrationItem, IViewPresenterProvider, IContextMenuProvider, ITreePopulateExceptionHandler, IDisposable
	{
		/// <summary>
		/// Lets DisplayException be posted through Dispatcher.BeginInvoke with a caption and a
		/// message as arguments.
		/// </summary>
		private delegate void ErrorMessageDelegate(string caption, string message);

		IUnityContainer container;
		IEventAggregator aggregator;
		IMessageBoxService messageSvc;
		IIconService iconSvc;
		IQKBIconService iconQKBSvc;
		QKBCommands cmdQKB;
		IQKBLocaleService svcLocale;
		IQKBAdminService svcQKBAdmin;
		IQKBToolBarView toolbar;
		Dispatcher uiDispatcher;
		/// <summary>
		/// Holds NONE, ROOT, QKB or LOCALE as set by HandleSelectionChanged. An int defaults to 0,
		/// which equals ROOT, so before any selection the context menu is RootContextMenu.
		/// </summary>
		int selectedItemType;
		private const int NONE = -1;
		private const int ROOT = 0;
		private const int QKB = 1;
		private const int LOCALE = 2;

		public QKBItemsRootPM(IUnityContainer container,
			IEventAggregator aggregator,
			IMessageBoxService messageSvc,
			IIconService iconSvc,
			QKBIconService iconQKBSvc,
			IQKBLocaleService svcLocale,
			IQKBAdminService svcQKBAdmin,
			QKBCommands cmdQKB,
			IQKBToolBarView toolbar,
			ITreeViewPM treeModel
		)
			: base(treeModel, null, false)
		{
			this.container = container;
			this.aggregator = aggregator;
			this.messageSvc = messageSvc;
			this.iconSvc = iconSvc;
			this.iconQKBSvc = iconQKBSvc;
			this.cmdQKB = cmdQKB;
			this.toolbar = toolbar;
			this.svcLocale = svcLocale;
			this.svcQKBAdmin = svcQKBAdmin;

			// Captures the dispatcher of the constructing thread. The work that HandleQKBClosed
			// and HandleQKBImported post runs on whatever thread built this object.
			uiDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
			Name = global::FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QualityKnowledgeBasesItemPMName;
			Icon = iconSvc.GetIcon(@"Navigation/QkbAll16.png");

			// The toolbar and the context menus share this one commands object, so its
			// SelectedItems and IsActive drive both. HandleActivationChanged later toggles
			// IsActive.
			toolbar.Model = cmdQKB;
			cmdQKB.IsActive = true;

			PopulateExceptionCallback += PopulateExceptionCallbackHandled;

			this.aggregator.GetEvent<FindInAdminTreeEvent>().Subscribe(FindInQKBs, ThreadOption.UIThread);

			this.aggregator.GetEvent<QKBAddedEvent>().Subscribe(HandleQKBAdded, ThreadOption.UIThread);
			this.aggregator.GetEvent<QKBDeletedEvent>().Subscribe(HandleQKBDeleted, ThreadOption.UIThread);
			this.aggregator.GetEvent<QKBModifiedEvent>().Subscribe(HandleQKBModified, ThreadOption.UIThread);
			this.aggregator.GetEvent<QKBDirtyChangedEvent>().Subscribe(HandleQKBDirtyChanged, ThreadOption.UIThread);
			this.aggregator.GetEvent<QKBLockChangedEvent>().Subscribe(HandleQKBRefreshLock, ThreadOption.UIThread);
			// Unlike most subscriptions, this one runs on the publisher's thread, which is why
			// HandleQKBClosed posts its UI work through uiDispatcher.
			this.aggregator.GetEvent<QKBClosedEvent>().Subscribe(HandleQKBClosed, ThreadOption.PublisherThread);
			this.aggregator.GetEvent<QKBActiveChangedEvent>().Subscribe(HandleQKBActiveChanged, ThreadOption.UIThread);

			this.aggregator.GetEvent<QKBImportedEvent>().Subscribe(HandleQKBImported, ThreadOption.UIThread);
			// Also delivered on the publisher's thread rather than the UI thread.
			this.aggregator.GetEvent<CustomizeUnlicensedEvent>().Subscribe(HandleCustomizeUnlicensed, ThreadOption.PublisherThread);
		}

		#region AbstractTreeViewItemPM
		protected override bool AllowsChildren()
		{
			return true;
		}

		/// <summary>
		/// Children come straight from the admin service's list, and CreateChildPM wraps each one
		/// in a QKBItemPM.
		/// </summary>
		protected override IEnumerable<IDMSQKB> LoadChildren()
		{
			return svcQKBAdmin.QKBs;
		}

		protected override ITreeViewItemPM CreateChildPM(IDMSQKB child)
		{
			return new QKBItemPM(container, aggregator, iconQKBSvc, svcLocale, svcQKBAdmin, TreeModel, this, child);
		} 
		#endregion

		#region event handlers

		void HandleQKBAdded(IDMSQKB qkbPM)
		{
			// The new node is appended at the end of Children, regardless of where it would fall
			// in the service's order.
			Children.Add(CreateChildPM(qkbPM));
		}

		void HandleQKBDeleted(IDMSQKB qkbPM)
		{
			QKBItemPM item = FindItem(qkbPM);
			if (item != null)
			{
				Children.Remove(item);
			}
			// Selection moves to the root even when no child matched the deleted QKB.
			IsSelected = true;
		}

		/// <summary>
		/// Takes an object because the event payload is not always a QKB. A locale, for example the
		/// one HandleQKBImported publishes, is ignored here.
		/// </summary>
		private void FindInQKBs(object qkbPM)
		{
			if (!(qkbPM is IDMSQKB)) return; 														

			QKBItemPM item = FindItem(qkbPM as IDMSQKB);
			if (item != null)
			{
				this.IsExpanded = true;
				// Clearing the flag first makes the following true assignment an actual change,
				// even when the item was already selected.
				item.IsSelected = false;
				item.IsSelected = true;
			}
		}

		QKBItemPM FindItem(IDMSQKB qkbPM)
		{
			 QKBItemPM qkbItemPM = null;
			 if (qkbPM != null)
				qkbItemPM =  Children.SingleOrDefault(child => child is QKBItemPM && (child as QKBItemPM).QKB.ID == qkbPM.ID) as QKBItemPM;
			 return qkbItemPM;
		}

		void HandleQKBModified(IDMSQKB qkbPM)
		{
			RefreshQKB(qkbPM, true);
		}
		void HandleQKBDirtyChanged(IDMSQKB qkbPM)
		{
			RefreshQKB(qkbPM, false);
		}

		void HandleQKBRefreshLock(IDMSQKB qkbPM)
		{
			RefreshQKB(qkbPM, false);
		}

		void HandleQKBClosed(IDMSQKB qkbPM)
		{
			QKBItemPM item = FindItem(qkbPM);
			if (item != null)
			{
				// Posted at Render priority. UpdateFromModel clears the item's child objects, the
				// node collapses, and the commands are refreshed with no target.
				uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
					{
						item.UpdateFromModel();	// so children objects clear
						item.IsExpanded = false;
						cmdQKB.Refresh(null);
					}
				));
			}
		}

		void HandleQKBActiveChanged(QKBActiveChangedPayLoad args)
		{
			// Both the old and new QKB nodes are refreshed so each shows its changed active state.
			// A null or unknown value is skipped because FindItem returns null.
			RefreshQKB(args.OldValue, false);
			RefreshQKB(args.NewValue, false);
		}

		/// <summary>
		/// Only the modified event passes needReset true. Dirty, lock and active changes just call
		/// UpdateFromModel. The commands are refreshed only when a matching node exists.
		/// </summary>
		void RefreshQKB(IDMSQKB qkbPM, bool needReset)
		{
			QKBItemPM item = FindItem(qkbPM);
			if (item != null)
			{
				item.UpdateFromModel();
				if (needReset)
				{
					item.Reset();
				}
				cmdQKB.Refresh(null);
			}
		}

		// preserve status after open/close by refreshing the locales
		void HandleQKBImported(QKBImportedEventArgs args)
		{
			// A failed import, or a QKB that is not currently open, leaves the tree untouched.
			if (!args.Succeed)
			{
				return;
			}
			QKBItemPM item = FindItem(args.QKB);
			if (item != null &&
				svcLocale.IsOpened(args.QKB))
			{
				// Remembers a locale selected inside this QKB before closing it, so it can be
				// selected again after the reopen.
				IQKBLocale previewSelectedLocale = null;
				if (SelectedLocale != null &&
					string.Equals(SelectedLocale.QKB.ID, args.QKB.ID))
				{
					previewSelectedLocale = SelectedLocale;
				}
				
				// The order is close, clear the locale cache, reset and re-expand under a wait
				// cursor, reopen, then post the refresh and reselection. Re-expanding after
				// clearing the cache builds the nodes from fresh data.
				cmdQKB.CloseQualityKnowledgeBase.Execute();
				svcLocale.ClearLocalesCache(args.QKB);
				
				using (new WaitCursor())
				{
					item.Reset();
					item.ExpandAndWait();
				}
				svcLocale.OpenQKB(args.QKB);				
				uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
					{
						cmdQKB.Refresh();

						if (previewSelectedLocale != null)
						{
							// Republishes the remembered locale so the tree can locate it again.
							// Without one, the QKB node itself is selected.
							aggregator.GetEvent<FindInAdminTreeEvent>().Publish(previewSelectedLocale);
						}
						else
						{
							item.IsSelected = true;
						}
					}
				));
			}
		}

		/// <summary>
		/// Follows the same close and clear-cache path as an import, but leaves the QKB closed and
		/// its node collapsed after the reset.
		/// </summary>
		void HandleCustomizeUnlicensed(IDMSQKB qkbPM)
		{
			QKBItemPM qkbItemPM = FindItem(qkbPM);

			if (qkbItemPM != null
				&& svcLocale.IsOpened(qkbPM))
			{
				cmdQKB.CloseQualityKnowledgeBase.Execute();

				svcLocale.ClearLocalesCache(qkbPM);

				// reset to get qkb children objects reset (from locales list view to qkb item model)
				using (new WaitCursor())
				{
					qkbItemPM.Reset();
					qkbItemPM.IsExpanded = false;
				}
			}
		}
		#endregion
		/// <summary>
		/// Returns the last IQKBLocale among the command selection, or null when there is none or
		/// SelectedItems is null.
		/// </summary>
		private IQKBLocale SelectedLocale
		{
			get
			{
				IQKBLocale selected = null;
				if (cmdQKB.SelectedItems != null)
				{
					foreach (var item in cmdQKB.SelectedItems)
					{
						if (item is IQKBLocale)
						{
							selected = item as IQKBLocale;
						}
					}
				}
				return selected;
			}
		}

		#region IAdministrationItem implementation
		public void HandleActivationChanged(object sender, ActivationChangedEventArgs e)
		{
			cmdQKB.IsActive = e.IsActive;
			cmdQKB.Refresh(null);
		}

		public void HandleSelectionChanged(object sender, SelectionEventArgs e)
		{			
			// For the root, the list stays empty. A QKB node contributes its QKB and a locale node
			// its locale. SelectedItems is replaced on every call.
			List<IEntity> selected = new List<IEntity>();
			
			if (e.SelectedItem == this)
			{
				selectedItemType = ROOT;
				ToolBar = toolbar;
			}
			else if (e.SelectedItem is QKBItemPM)
			{
				selectedItemType = QKB;
				ToolBar = toolbar;
				selected.Add( ((QKBItemPM)e.SelectedItem).QKB);
			}
			else if (e.SelectedItem is QKBLocaleItemPM)
			{
				selectedItemType = LOCALE;
				ToolBar = toolbar;
				selected.Add( ((QKBLocaleItemPM)e.SelectedItem).Locale);
			}
			else
			{
				// Any other node type clears the toolbar, and the context menu returns null.
				selectedItemType = NONE;
				ToolBar = null;
			}
			cmdQKB.SelectedItems = selected;
		}

		public void HandleDefaultAction(object sender, DefaultActionEventArgs e)
		{
		}
		#endregion
		#region IContextMenuProvider implementation
		public List<IVisualCommand> ContextMenuCommands
		{
			get
			{
				// Menus are supplied by the ContextMenu property instead.
				throw new NotSupportedException();
			}
		}
		#endregion

		public object ToolBar { get; private set; }

		#region IViewPresenterProvider implementation
		public FendeVel.Unity.Common.View.IViewPresenter ViewPresenter
		{
			get
			{
				// Resolved from the container on every read.
				return container.Resolve<QualityKnowledgeBasesListPresenter>();
			}
		}
		#endregion

		#region IContextMenuProvider Members
		public System.Windows.Controls.ContextMenu ContextMenu
		{
			get
			{
				ContextMenu contextMenu = null;

				// NONE has no case, so no menu is built and null is returned.
				switch (selectedItemType)
				{
					case ROOT:
						contextMenu = new RootContextMenu();
						break;
					case QKB:
						contextMenu = new QKBContextMenu();
						break;
					case LOCALE:
						contextMenu = new LocaleContextMenu();
						break;
				}

				if (contextMenu != null)
				{
					// Refreshed before binding so the menu's command states reflect the current
					// selection.
					cmdQKB.Refresh(null);
					contextMenu.DataContext = cmdQKB;
				}

				return contextMenu;
			}
		}
		#endregion

		#region ITreePopulateExceptionHandler Members
		public PopulateExceptionCallbackDelegate PopulateExceptionCallback { get; set; }

		/// <summary>
		/// Returns true only after showing a non-empty message while an Application exists. In
		/// every other case it returns false and leaves parentNode alone. FileNotFoundException
		/// gets the missing-QKB title, and any other exception gets the access-denied title.
		/// </summary>
		public bool PopulateExceptionCallbackHandled(Exception e, ITreeViewItemPM parentNode)
		{
			if (e.Message == null)
				return false;

			string message = string.Empty;
			string title = e is System.IO.FileNotFoundException ? Properties.Resources.QualityKnowledgeBaseCommandsOpenUnexistedQKBPromtTitle : Properties.Resources.AccessDeniedDialogTitle;

			if (e is FendeVel.BlueFusionPP.BFExceptionSingle)
			{
				message = (e as FendeVel.BlueFusionPP.BFExceptionSingle).GetMessage();
			}
			else
			{
				message = e.Message;
			}

			if (message.Length > 0 &&
				Application.Current != null)
			{
				// Off the UI thread, the box is posted through DisplayException without an owner
				// window. On the UI thread, it is shown modally over MainWindow.
				if (!Application.Current.Dispatcher.CheckAccess())
				{
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ErrorMessageDelegate(DisplayException), title, message);
				}
				else
				{
					MessageBox.Show(Application.Current.MainWindow, message, title, MessageBoxButton.OK, MessageBoxImage.Error);
				}
				parentNode.Reset();
				return true;
			}
			return false;
		}
		#endregion
		public void DisplayException(string caption, string message)
		{
			MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		#region IDisposable implementation
		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IDisposable
		/// reference.
		/// </summary>
		void IDisposable.Dispose()
		{
			PopulateExceptionCallback -= PopulateExceptionCallbackHandled;

			aggregator.GetEvent<FindInAdminTreeEvent>().Unsubscribe(FindInQKBs);

			aggregator.GetEvent<QKBAddedEvent>().Unsubscribe(HandleQKBAdded);
			aggregator.GetEvent<QKBDeletedEvent>().Unsubscribe(HandleQKBDeleted);
			aggregator.GetEvent<QKBModifiedEvent>().Unsubscribe(HandleQKBModified);
			aggregator.GetEvent<QKBDirtyChangedEvent>().Unsubscribe(HandleQKBDirtyChanged);
			aggregator.GetEvent<QKBLockChangedEvent>().Unsubscribe(HandleQKBRefreshLock);
			aggregator.GetEvent<QKBClosedEvent>().Unsubscribe(HandleQKBClosed);
			aggregator.GetEvent<QKBActiveChangedEvent>().Unsubscribe(HandleQKBActiveChanged);

			aggregator.GetEvent<QKBImportedEvent>().Unsubscribe(HandleQKBImported);
			aggregator.GetEvent<CustomizeUnlicensedEvent>().Unsubscribe(HandleCustomizeUnlicensed);
		}
		#endregion
	}
}
