/*
 * Presenter behind an editable list of job variables shown in an IVariablesView. It owns the
 * ObservableCollection and builds commands for adding, editing, renaming, deleting and clearing
 * variables. It keeps those commands' enabled states in step with IsEditable, the view's selection
 * and the list contents. Command handlers resolve prompt dialogs from the Unity container and stop
 * a resolved timer service while each dialog is open, restarting it afterwards. Value edits change
 * items in place and refresh the default view, while adds, deletes and renames change the
 * collection itself.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.Common.Views.VariablesView;
using FendeVel.Unity.IntegrationServers.Objects;
using Microsoft.Practices.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public class RunJobVariablesPresenter : IRunJobVariablesPresenter, IDisposable, INotifyPropertyChanged
	{
		private ObservableCollection<IDmsVariableNameValuePair> _variables;

		private IVariablesView _view;
		private IIconService _svcIcon;
		private ICommands _commands;
		private IUnityContainer _container;

		public VisualCommand NewVariableString { get; private set; }
		public VisualCommand EditVariableValue { get; private set; }
		public VisualCommand DeleteVariables { get; private set; }
		public VisualCommand RenameVariable { get; private set; }
		public VisualCommand ClearVariables { get; private set; }
		public VisualCommand ClearAllVariables { get; private set; }

		public RunJobVariablesPresenter(IVariablesView view, IIconService svcIcon, ICommands commands, IUnityContainer container)
		{
			_view = view;
			_svcIcon = svcIcon;
			_commands = commands;
			_container = container;

			// Assigned before createActions runs, so the setter's ClearAllVariables null check
			// skips updateActions, which would otherwise touch commands that don't exist yet.
			this.Variables = new ObservableCollection<IDmsVariableNameValuePair>();

			_view.Model = this;
			_view.DeleteKeyDown += HandleDeleteKeyDown;
			_view.SelectionChanged += HandleSelectionChanged;
			_view.RenameKeyDown += HandleRenameKeyDown;
			_view.IsHintVisible = false;
			_view.IsValueReadOnly = false;

			// Order matters: updateActions sets IsEnabled on every command, so the commands must
			// be created first.
			createActions();
			updateActions();
		}

		public object View
		{
			get
			{
				return _view;
			}
		}

		public bool IsEditable
		{
			get
			{
				return _view.IsEditable;
			}
			set
			{
				_view.IsEditable = value;
				// Every command's enabled state includes IsEditable, so all of them are
				// re-evaluated here.
				updateActions();
			}
		}

		public ObservableCollection<IDmsVariableNameValuePair> Variables
		{
			get
			{
				return _variables;
			}
			set
			{
				// Replacing the collection notifies listeners and refreshes command state once the
				// commands exist.
				_variables = value;
				OnPropertyChanged("Variables");
				if (this.ClearAllVariables != null)
					updateActions();
			}
		}

		public bool IsValueVisible
		{
			get
			{
				return _view.IsValueVisible;
			}
			set
			{
				_view.IsValueVisible = value;
			}
		}

		public bool IsDescriptionVisible
		{
			get
			{
				return _view.IsDescriptionVisible;
			}
			set
			{
				_view.IsDescriptionVisible = value;
			}
		}

		public bool IsExternalUseVisible
		{
			get
			{
				return _view.IsExternalUseVisible;
			}
			set
			{
				_view.IsExternalUseVisible = value;
			}
		}

		public bool IsDeleteVisible
		{
			get
			{
				return _view.IsDeleteVisible;
			}
			set
			{
				_view.IsDeleteVisible = value;
			}
		}

		public bool IsClearVisible
		{
			get
			{
				return _view.IsClearVisible;
			}
			set
			{
				_view.IsClearVisible = value;
			}
		}

		public bool IsToolbarVisible
		{
			get
			{
				return _view.IsToolbarVisible;
			}
			set
			{
				_view.IsToolbarVisible = value;
			}
		}

		public bool IsHintVisible
		{
			get
			{
				return _view.IsHintVisible;
			}
			set
			{
				_view.IsHintVisible = value;
			}
		}

		/// <summary>
		/// Builds the six commands. Most take their text, icon, tooltip and key gesture from the
		/// shared ICommands set. The edit command uses local resources and an action icon instead,
		/// and the two clear commands get no key gesture.
		/// </summary>
		private void createActions()
		{
			this.NewVariableString = new VisualCommand(ExecuteNewVariableString, _commands.NewVariableString.Text, _commands.NewVariableString.Icon, _commands.NewVariableString.ToolTip, _commands.NewVariableString.KeyGesture);
			this.EditVariableValue = new VisualCommand(ExecuteEditVariableValue, Resources.CommandsEditVariableValueText, _svcIcon.GetActionIcon("Edit16.png"), Resources.CommandsEditVariableValueToolTip);
			this.DeleteVariables = new VisualCommand(ExecuteDeleteVariables, _commands.DeleteVariables.Text, _commands.DeleteVariables.Icon, _commands.DeleteVariables.ToolTip, _commands.DeleteVariables.KeyGesture);
			this.RenameVariable = new VisualCommand(ExecuteRenameVariable, _commands.Rename.Text, _commands.Rename.Icon, _commands.Rename.ToolTip, _commands.Rename.KeyGesture);
			this.ClearVariables = new VisualCommand(ExecuteClearVariables, _commands.ClearVariables.Text, _commands.ClearVariables.Icon, _commands.ClearVariables.ToolTip, null);
			this.ClearAllVariables = new VisualCommand(ExecuteClearAllVariables, _commands.ClearAllVariables.Text, _commands.ClearAllVariables.Icon, _commands.ClearAllVariables.ToolTip, null);
		}

		/// <summary>
		/// Worked cases: two deletable items selected enables Delete and Clear, while Edit and
		/// Rename stay off because they need exactly one item. One non-deletable item enables Edit
		/// and Clear but not Delete or Rename. An empty selection leaves only New, plus Clear All
		/// when the list has entries.
		/// </summary>
		private void updateActions()
		{
			IList selecteditems = _view.SelectedItems;

			// Starts false for an empty selection, so Delete never enables with nothing selected.
			// A single non-deletable item anywhere in the selection disables Delete for the whole
			// selection.
			bool isVarDeletable = selecteditems.Count > 0;
			foreach (IDmsVariableNameValuePair var in selecteditems)
			{
				if (!var.IsDeletable)
				{
					isVarDeletable = false;
					break;
				}
			}

			this.NewVariableString.IsEnabled = IsEditable;
			this.EditVariableValue.IsEnabled = IsEditable && selecteditems.Count == 1;
			this.DeleteVariables.IsEnabled = IsEditable && isVarDeletable;
			this.ClearVariables.IsEnabled = IsEditable && selecteditems.Count > 0;
			this.ClearAllVariables.IsEnabled = IsEditable && Variables.Count > 0;
			// Reads EditVariableValue.IsEnabled, so that command must be assigned on the line
			// above before this one runs.
			this.RenameVariable.IsEnabled = IsEditable && isVarDeletable && selecteditems.Count == 1 && EditVariableValue.IsEnabled;
		}

		private void HandleSelectionChanged(object src, SelectionEventArgs e)
		{
			updateActions();
		}

		private void ExecuteNewVariableString()
		{
			IRunJobVariableNameDialogPresenter dialog = _container.Resolve<IRunJobVariableNameDialogPresenter>();
			dialog.Title = Resources.VariableNameDialogNewVariableTitle;
			dialog.Label = Resources.VariableNameDialogNewVariableLabel;
			dialog.Variables = this.Variables;

			// The timer stays stopped for as long as the modal dialog is open and is restarted
			// whether or not the user confirms.
			ITimerService timerSvc = _container.Resolve<ITimerService>();
			timerSvc.Stop();

			if (dialog.Show())
			{
				// The name dialog has already rejected empty and duplicate names, so its text is
				// used as-is with a null value. Calling updateActions afterwards lets Clear All
				// enable once the list is no longer empty.
				IDmsVariableNameValuePair variable = new DmsVariableNameStringValuePair(dialog.Text, null, true);
				this.Variables.Add(variable);
				updateActions();
			}

			timerSvc.Start();
		}

		private void ExecuteEditVariableValue()
		{
			if (_view.SelectedItems.Count != 1)
				return;

			IDmsVariableNameValuePair var = _view.SelectedItems[0] as IDmsVariableNameValuePair;
			IMessagePromptDialogPresenter dialog = _container.Resolve<IMessagePromptDialogPresenter>();
			dialog.Title = string.Format(IntegrationServers.Properties.Resources.RunJobVariablesPresenterEditValueText, var.Name);
			dialog.Label = IntegrationServers.Properties.Resources.RunJobVariablesPresenterEditValueLabel;
			// The dialog is seeded with RunValue only when it is a string; any other value starts
			// the dialog with null text.
			dialog.Text = var.RunValue as string;
			dialog.IsMultipleLines = true;

			ITimerService timerSvc = _container.Resolve<ITimerService>();
			timerSvc.Stop();

			if (dialog.Show())
			{
				var.RunValue = dialog.Text;
				// Setting RunValue changes an item without changing the collection, so the default
				// view is refreshed to make the bound rows show the new value.
				System.Windows.Data.CollectionViewSource.GetDefaultView(Variables).Refresh();
			}

			timerSvc.Start();
		}

		private void ExecuteDeleteVariables()
		{
			// Copies the selection before removing anything, because removing items from Variables
			// can alter the view's SelectedItems while it is being enumerated.
			IList selectedItems = new List<IDmsVariableNameValuePair>();
			foreach (IDmsVariableNameValuePair selectedItem in _view.SelectedItems)
			{
				selectedItems.Add(selectedItem);
			}

			foreach (IDmsVariableNameValuePair selectedItem in selectedItems)
			{
				Variables.Remove(selectedItem);
			}
		}

		private void ExecuteRenameVariable()
		{
			if (_view.SelectedItems.Count != 1)
				return;

			IRunJobVariableNameDialogPresenter dialog = _container.Resolve<IRunJobVariableNameDialogPresenter>();
			DmsVariableNameStringValuePair editedVar = _view.SelectedItems[0] as DmsVariableNameStringValuePair;
			dialog.Title = Resources.CommandsEditVariableToolTipText;
			dialog.Label = Resources.VariableNameDialogNewVariableLabel;
			// Passing Variables lets the name dialog check the new name against the existing ones;
			// the current name is pre-filled.
			dialog.Variables = this.Variables;
			dialog.Text = editedVar.Name;

			ITimerService timerSvc = _container.Resolve<ITimerService>();
			timerSvc.Stop();

			if (dialog.Show())
			{
				// The entry is located by its old name, and only the first match is replaced.
				string oldName = editedVar.Name;
				int numVars = Variables.Count;
				for (int i = 0; i < numVars; i++)
				{
					// Swaps the entry out and back in at the same index, so the list shows the new
					// name and keeps its position. The name is stored exactly as the dialog
					// validated it.
					if (Variables[i].Name == oldName)
					{
						editedVar.Name = dialog.Text;
						Variables.RemoveAt(i);
						Variables.Insert(i, editedVar);
						// Reselects, scrolls to and focuses the re-inserted item so it stays
						// current after the remove-and-insert.
						SelectAndFocusVariable(editedVar);
						break;
					}
				}
			}

			timerSvc.Start();
		}

		private void ExecuteClearVariables()
		{
			// Clears only the run values of the selected items; the entries themselves stay in the
			// list, so the default view is refreshed instead.
			foreach (IDmsVariableNameValuePair var in _view.SelectedItems)
			{
				var.RunValue = null;
			}

			System.Windows.Data.CollectionViewSource.GetDefaultView(Variables).Refresh();
		}

		private void ExecuteClearAllVariables()
		{
			foreach (IDmsVariableNameValuePair var in Variables)
			{
				var.RunValue = null;
			}

			System.Windows.Data.CollectionViewSource.GetDefaultView(Variables).Refresh();
		}

		/// <summary>
		/// Replaces the view's selection with this single item, then brings it into view and gives
		/// it keyboard focus.
		/// </summary>
		private void SelectAndFocusVariable(object var)
		{
			_view.SelectedItems.Clear();
			_view.SelectedItems.Add(var);
			_view.ScrollToItem(var);
			_view.FocusItem(var);
		}

		/// <summary>
		/// Key presses pass through the same IsEnabled checks as the toolbar commands, so the
		/// keyboard can't delete or rename anything the commands would not allow.
		/// </summary>
		private void HandleDeleteKeyDown(object sender, KeyEventArgs e)
		{
			if (this.DeleteVariables.IsEnabled)
			{
				ExecuteDeleteVariables();
			}
		}

		private void HandleRenameKeyDown(object sender, KeyEventArgs e)
		{
			if (this.RenameVariable.IsEnabled)
			{
				ExecuteRenameVariable();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Detaches the delete-key and selection handlers that the constructor attached.
			_view.DeleteKeyDown -= new System.EventHandler<System.Windows.Input.KeyEventArgs>(HandleDeleteKeyDown);
			_view.SelectionChanged -= new SelectionEventHandler(HandleSelectionChanged);
		}

		#endregion

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		#endregion
	}
}
