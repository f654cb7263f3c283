/*
 * Shows where a knowledge base entity is used, as rows in a grid view. UsagePresenter gets usages
 * in one of two ways: it filters a caller-supplied Usages list on the calling thread, or it runs a
 * BackgroundWorker that asks the locale service for the usages of QKBEntity. Both paths store a
 * filtered usageList and then queue UpdateViewPM on the captured UI dispatcher. UpdateViewPM wraps
 * each usage in a UsagePM row and enables the commands. LoadingStart and LoadingCompleted are
 * raised through the same dispatcher. The commands open the selected definitions, export the rows
 * to CSV or print the grid, and Dispose detaches all handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Utils;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageView
{
	/// <summary>
	/// Flattens one Usage into the display values of one grid row. Model keeps the source usage so
	/// the definition can be looked up when opened.
	/// </summary>
	public class UsagePM
	{
		public ImageSource Icon { get; private set; }
		public string Name { get; private set; }
		public IQKBLocale Locale { get; private set; }
		public string Type { get; private set; }
		public string Token { get; private set; }
		public string NodeType { get; private set; }
		public Usage Model { get; private set; }

		public UsagePM(Usage usage, IQKBIconService svcQKBIcon)
		{
			Model = usage;
			// Each row gets the "Definition" type icon for its locale, whatever its definition
			// type is.
			Icon = svcQKBIcon.GetTypeIcon("Definition", usage.Locale);
			Name = usage.DefinitionName;
			Type = (new DefTypeToStringConverter().Convert(usage.DefinitionType, null, null, null)).ToString();
			Locale = usage.Locale;
			Token = usage.Token;
			NodeType = usage.NodeType;
		}
	}

	public class UsagePresenter : IUsagePresenter, IViewPresenter, IDisposable
	{
		#region Fields

		private IUsageView view;

		private IUnityContainer container;
		private IMessageBoxService svcMsg;
		private IIconService svcIcons;
		private IQKBIconService svcQKBIcon;
		private IEventAggregator aggregator;
		private IEntity activeItem;
		private IQKBLocaleService svcQKBLocal;

		private IProgressIndicatorPresenter indicPresenter;

		/// <summary>
		/// Written by Searching on the worker thread or by Refresh on the caller's thread, and read
		/// inside the delegate that UpdateViewPM queues on the dispatcher.
		/// </summary>
		private IList<Usage> usageList;

		/// <summary>
		/// The rows last shown in the view; FillWriter reads them when exporting.
		/// </summary>
		private IList<UsagePM> Items;

		/// <summary>
		/// The delegates queued on the dispatcher check isDisposing and disposed, so updates still
		/// queued when Dispose runs do nothing.
		/// </summary>
		private bool isDisposing;
		private bool disposed;

		private BackgroundWorker runJobThread;
		public VisualCommand OpenDefinition { get; private set; }
		public VisualCommand ExportTable { get; private set; }
		public VisualCommand Print { get; private set; }
		public VisualCommand RefreshUsage { get; private set; }

		/// <summary>
		/// Captured in the constructor, so the presenter must be built on the UI thread; all view
		/// and command changes are marshalled through it.
		/// </summary>
		private Dispatcher uiDispatcher;

		private delegate void searchingDelegate();

		#endregion Fields

		#region Constructors

		public UsagePresenter(
			IUnityContainer container,
			IEventAggregator aggregator,
			IMessageBoxService svcMsg,
			IIconService svcIcons,
			IQKBIconService svcQKBIcon,
			IUsageView view,
			ICommands commands,
			IQKBLocaleService svcQKBLocal,
			IProgressIndicatorPresenter indicPresenter)
		{
			this.container = container;
			this.svcMsg = svcMsg;
			this.aggregator = aggregator;
			this.view = view;
			this.svcIcons = svcIcons;
			this.svcQKBIcon = svcQKBIcon;
			this.svcQKBLocal = svcQKBLocal;
			this.indicPresenter = indicPresenter;

			this.indicPresenter.IsIndeterminate = true;
			this.indicPresenter.DetailsVisible = true;
			this.indicPresenter.CancelButtonVisibility = System.Windows.Visibility.Hidden;
			this.indicPresenter.Title = Properties.Resources.UsageViewSearchingMessage;

			InitCommands(commands);

			// The toolbar and context menu bind to this presenter's command properties, so
			// InitCommands must run before this line.
			this.view.Commands = this;
			this.view.ProgressBarView = this.indicPresenter.View;
			this.view.IsActionMenuVisible = true;

			this.view.SelectionChanged += OnSelectionChanged;
			this.view.DoubleClickOnRow += OnDoubleClickOnRow;
			this.view.Loaded += OnLoaded;

			runJobThread = new BackgroundWorker();
			runJobThread.DoWork += OnDoWork;
			runJobThread.RunWorkerCompleted += OnRunWorkerCompleted;
			// Lets Dispose call CancelAsync. The cancel flag is only read after a search has
			// finished.
			runJobThread.WorkerSupportsCancellation = true;

			this.uiDispatcher = Dispatcher.CurrentDispatcher;
		}

		private void InitCommands(ICommands commands)
		{
			// The commands start disabled. A selection enables OpenDefinition, and a non-empty
			// result enables ExportTable and Print.
			OpenDefinition = new VisualCommand(
				ExecuteOpenDefinition
				, Properties.Resources.UsageViewOpenCommandText
				, svcIcons.GetActionIcon("Open16.png")
				, Properties.Resources.UsageViewOpenCommandTooltip)
			{
				IsEnabled = false
			};

			ExportTable = new VisualCommand(
			   ExecuteExportTable
			   , Properties.Resources.UsageViewExportCommandText
				, commands.Export.Icon
			   , Properties.Resources.UsageViewExportCommandTooltip)
			{
				IsEnabled = false
			};

			Print = new VisualCommand(
				ExecutePrint
				, Properties.Resources.UsageViewPrintCommandText
				, commands.Print.Icon
				, Properties.Resources.UsageViewPrintCommandTooltip)
			{
				IsEnabled = false
			};

			// RefreshUsage starts hidden, and UpdateViewPM enables it only while it is Visible.
			RefreshUsage = new VisualCommand(
				ExecuteRefreshUsageList
				, Properties.Resources.UsageViewRefreshCommandText
				, svcIcons.GetActionIcon("Refresh16.png")
				, Properties.Resources.UsageViewRefreshCommandTooltip) { Visibility = System.Windows.Visibility.Hidden };
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Runs on the worker thread. The entity type is tested in a fixed order (file entity, then
		/// definition, then vault file entity), so an entity that implements more than one
		/// interface takes the first matching FindUsage overload.
		/// </summary>
		private void Searching()
		{
			IsSearching = true;
			// If FindUsage throws, usageList stays null, and the UpdateViewPM that still follows
			// keeps the previous rows.
			usageList = null;

			IList<Usage> usage = null;

			if (QKBEntity != null)
			{
				if (QKBEntity is IQKBFileEntity)
				{
					usage = svcQKBLocal.FindUsage((IQKBFileEntity)QKBEntity);
				}
				else if (QKBEntity is IQKBDefinition)
				{
					usage = svcQKBLocal.FindUsage((IQKBDefinition)QKBEntity);
				}
				else if (QKBEntity is IQKBVaultFileEntity)
				{
					usage = svcQKBLocal.FindUsage((IQKBVaultFileEntity)QKBEntity);
				}
			}

			// A null result, a null entity or an unmatched type all become an empty list, which
			// clears the grid.
			usageList = ((usage != null) ?
				FilterUsages(usage) :
				new List<Usage>());
		}

		/// <summary>
		/// Only queues the work. The rows are built later on the dispatcher, so exceptions from
		/// building them are not seen by the caller.
		/// </summary>
		private void UpdateViewPM()
		{
			searchingDelegate handler = delegate
			{
				if (!disposed && !isDisposing && usageList != null)
				{
					Items = usageList.Select(item => new UsagePM(item, this.svcQKBIcon)).ToList();

					view.Usages = Items;

					// Print always follows ExportTable: both are enabled exactly when at least one
					// row exists.
					ExportTable.IsEnabled = (Items.Count != 0);
					Print.IsEnabled = ExportTable.IsEnabled;
					RefreshUsage.IsEnabled = (RefreshUsage.Visibility == System.Windows.Visibility.Visible);

					IsDirty = false;
				}
			};

			uiDispatcher.BeginInvoke(handler);
		}

		/// <summary>
		/// Any value disables all four commands. OnRunWorkerCompleted queues this before
		/// UpdateViewPM, so the disabling runs first, and OpenDefinition stays off until the
		/// selection changes.
		/// </summary>
		private bool IsSearching
		{
			set
			{
				searchingDelegate handler = delegate
				{
					if (!disposed && !isDisposing)
					{
						OpenDefinition.IsEnabled = false;
						Print.IsEnabled = false;
						ExportTable.IsEnabled = false;
						RefreshUsage.IsEnabled = false;

						view.IsSearching = value;
					}
				};

				uiDispatcher.BeginInvoke(handler);
			}
		}

		/// <summary>
		/// A search error is caught here and reported through LoadingCompleted. RunWorkerCompleted
		/// then still fires with Cancelled false.
		/// </summary>
		private void OnDoWork(object sender, DoWorkEventArgs e)
		{
			System.Threading.Thread.Sleep(100);

			try
			{
				Searching();

				//Stop the current job
				if (runJobThread.CancellationPending)
				{
					// Marks the job cancelled so that OnRunWorkerCompleted skips UpdateViewPM.
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				SendLoadingCompletedEvent(ex);
				return;
			}

			SendLoadingCompletedEvent(null);
		}

		private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			IsSearching = false;

			if (!e.Cancelled)
			{
				UpdateViewPM();
			}
		}

		private void SendLoadingStartEvent(Exception ex)
		{
			// Raises the event at Loaded priority, passing the exception (or null) as the sender.
			// After the handlers run, any exception is thrown again on the dispatcher thread.
			uiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (System.Threading.ThreadStart)delegate
			{
				if (LoadingStart != null)
				{
					LoadingStart(ex, null);
				}

				if (ex != null)
				{
					throw ex;
				}
			});
		}

		private void SendLoadingCompletedEvent(Exception ex)
		{
			uiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (System.Threading.ThreadStart)delegate
			{
				if (LoadingCompleted != null)
				{
					LoadingCompleted(ex, null);
				}

				if (ex != null)
				{
					throw ex;
				}
			});
		}

		/// <summary>
		/// Keeps the usages for which Filter returns false. For example, with three usages and
		/// Filter true only for the second, the result holds the first and third; a null Filter
		/// copies all of them.
		/// </summary>
		private IList<Usage> FilterUsages(IList<Usage> usages)
		{
			IList<Usage> list = new List<Usage>();

			for (int i = 0; i < usages.Count; i++)
			{
				if ((Filter == null) || !Filter(usages[i]))
				{
					list.Add(usages[i]);
				}
			}

			return list;
		}

		#endregion Methods

		#region Public members

		public IEntity QKBEntity
		{
			get { return activeItem; }
			set { activeItem = value; }
		}

		/// <summary>
		/// When non-null, Refresh filters this list instead of starting a background search.
		/// </summary>
		public IList<Usage> Usages { private get; set; }

		public bool IsActionMenuVisible
		{
			set { view.IsActionMenuVisible = value; }
		}

		public event EventHandler LoadingStart;
		public event EventHandler LoadingCompleted;

		public FilterDelegate Filter { get; set; }

		/// <summary>
		/// LoadingStart is always queued first. On the background path, a Refresh made while a
		/// search is running is ignored, so the running search's result is the one shown.
		/// </summary>
		public void Refresh()
		{
			SendLoadingStartEvent(null);

			if (Usages != null)
			{
				try
				{
					usageList = FilterUsages(Usages);
					UpdateViewPM();
				}
				catch (Exception ex)
				{
					SendLoadingCompletedEvent(ex);
					return;
				}

				SendLoadingCompletedEvent(null);
			}
			else
			{
				if (!runJobThread.IsBusy)
				{
					runJobThread.RunWorkerAsync();
				}
			}
		}

		/// <summary>
		/// Set by callers to request a reload on the next visibility; UpdateViewPM clears it.
		/// </summary>
		public bool IsDirty { get; set; }

		#endregion Public members

		#region Commands

		/// <summary>
		/// Skips rows without a DefinitionType. SingleOrDefault throws when two definitions of that
		/// type and locale share a name. Each name that is not found shows its own message box.
		/// </summary>
		private void ExecuteOpenDefinition()
		{
			foreach (UsagePM item in view.SelectedItems)
			{
				if (item.Model.DefinitionType.HasValue)
				{
					IQKBDefinition definition = svcQKBLocal
						.GetDefinitions(item.Locale, 
							item.Model.DefinitionType.Value, true).SingleOrDefault(defItem => defItem.Name == item.Name);

					if (definition != null)
					{
						aggregator.GetEvent<Common.Events.OpenEntityEvent>().Publish(definition);
					}
					else
					{
						svcMsg.Show(string.Format(Properties.Resources.UsageViewNotFoundDefinitionDialogMessage, item.Name),
							Properties.Resources.UsageViewNotFoundDefinitionDialogTitle,
							System.Windows.MessageBoxButton.OK,
							System.Windows.MessageBoxImage.Hand);
					}
				}
			}
		}

		private void ExecuteExportTable()
		{
			TableWriter writer = FillWriter();
			writer.WriteToCSVFile();
		}

		private void ExecutePrint()
		{
			IDataGridPrintService printer = container.Resolve<IDataGridPrintService>();
			printer.Print(view.UsageDataGrid, false);
		}

		/// <summary>
		/// Builds one string column per displayed field, headed by resource text, and one table row
		/// per entry in Items. A row's locale is written as Locale.Name.
		/// </summary>
		private Utils.TableWriter FillWriter()
		{
			System.Data.DataTable usageDGTable = new System.Data.DataTable();

			System.Data.DataColumn nameColumn = new System.Data.DataColumn(Properties.Resources.UsageGridColumnNameHeader, typeof(string));
			System.Data.DataColumn typeColumn = new System.Data.DataColumn(Properties.Resources.UsageGridColumnTypeHeader, typeof(string));
			System.Data.DataColumn localeColumn = new System.Data.DataColumn(Properties.Resources.UsageGridColumnLocaleHeader, typeof(string));
			System.Data.DataColumn tokenColumn = new System.Data.DataColumn(Properties.Resources.UsageGridColumnTokenHeader, typeof(string));
			System.Data.DataColumn nodeColumn = new System.Data.DataColumn(Properties.Resources.UsageGridColumnNodeTypeHeader, typeof(string));

			usageDGTable.Columns.Add(nameColumn);
			usageDGTable.Columns.Add(typeColumn);
			usageDGTable.Columns.Add(localeColumn);
			usageDGTable.Columns.Add(tokenColumn);
			usageDGTable.Columns.Add(nodeColumn);

			foreach (var row in Items)
			{
				var newRow = usageDGTable.NewRow();

				newRow[nameColumn] = row.Name;
				newRow[typeColumn] = row.Type;
				newRow[localeColumn] = row.Locale.Name;
				newRow[tokenColumn] = row.Token;
				newRow[nodeColumn] = row.NodeType;

				usageDGTable.Rows.Add(newRow);
			}

			return new Utils.TableWriter(usageDGTable);
		}

		private void ExecuteRefreshUsageList()
		{
			Refresh();
		}

		private void OnSelectionChanged(object source, SelectionEventArgs e)
		{
			// OpenDefinition is enabled only while at least one row is selected.
			OpenDefinition.IsEnabled = (view.SelectedItems.Count > 0);
		}

		private void OnDoubleClickOnRow(object sender, EventArgs e)
		{
			ExecuteOpenDefinition();
		}

		private void OnLoaded(object sender, EventArgs e)
		{
			// Refreshes the first time the view reports Loaded, and again whenever IsDirty has
			// been set.
			if (!isReady || IsDirty)
			{
				isReady = true;
				Refresh();
			}
		}

		private bool isReady;

		#endregion Commands

		#region IViewPresenter members

		public object View
		{
			get { return view; }
		}

		#endregion IViewPresenter members

		#region IDisposable members

		/// <summary>
		/// isDisposing stops queued dispatcher work first. Detaching RunWorkerCompleted means a
		/// search that is still running never updates the view. Usages.Clear empties the very list
		/// object the caller assigned.
		/// </summary>
		public void Dispose()
		{
			isDisposing = true;

			try
			{
				if (runJobThread.IsBusy)
				{
					runJobThread.CancelAsync();
				}

				runJobThread.DoWork -= OnDoWork;
				runJobThread.RunWorkerCompleted -= OnRunWorkerCompleted;

				Filter = null;

				if (Usages != null) {
					Usages.Clear();
				}


				view.ProgressBarView = null;

				view.Commands = null;
				view.SelectionChanged -= OnSelectionChanged;

				view.DoubleClickOnRow -= OnDoubleClickOnRow;
				view.Loaded -= OnLoaded;
				view.Usages = null;

				view = null;
			}
			finally
			{
				// disposed is set even if a detaching step throws.
				isDisposing = false;
				disposed = true;
			}
		}

		#endregion IDisposable members
	}
}
