/*
 * WPF code-behind for the export wizard page where definitions are chosen. It shows one grid of
 * available definitions and one of selected definitions. Presenters supply models and sub-views
 * through write-only properties, and each of these only sets the DataContext or Content of named
 * controls. Grid events are forwarded as the view's own events, and a saved sort is reapplied to
 * the available grid whenever its model is refreshed. Members of the shared interfaces that this
 * page does not use throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.QualityKnowledgeBases.Models;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	/// <summary>
	/// Interaction logic for ExportDefinitionsPageView.xaml
	/// </summary>
	public partial class ExportDefinitionsPageView : UserControl, FileDetailsView.DefinitionsView.IDefinitionsDetailsView {

		/// <summary>
		/// Assigned in the constructor and used by both handlers that restore sorting, so those
		/// handlers rely on it being non-null.
		/// </summary>
		private SortSaver sortsaver = null;

		public ExportDefinitionsPageView() {
			InitializeComponent();

			instructionsText.DataContext = this;
			labelShow.DataContext = this;

			// Created after InitializeComponent because availableDefList exists only once the XAML
			// has been loaded.
			sortsaver = new SortSaver(availableDefList);
			DataGridHelper.ApplySystemCulture(availableDefList);
			DataGridHelper.ApplySystemCulture(selectedDefList);

			// This little focus hack makes arrow keys work immediately after launching the wizard
			Grid1.Loaded += new RoutedEventHandler(OnGrid1Loaded);
		}

		public object Commands {
			set { toolbar.DataContext = value; }
		}

		public object ProgressBarView {
			set { pBarRegion.Content = value; }
		}

		#region IDefinitionsDetailsView Members
		public System.Windows.Controls.DataGrid Grid {
			get { return availableDefList; }
		}

		public object FindPane {
			set { findPaneRegion.Content = value; }
		}

		/// <summary>
		/// Binds only the selected-side controls. Model, below, binds the available side together
		/// with the progress container, so a presenter has to set both properties to fill the page.
		/// </summary>
		public object ModelSelected {
			set {
				selectedDefList.DataContext = value;
				selectedCount.DataContext = value;
				selectedContainer.DataContext = value;
			}
		}

		#endregion

		#region IQKBDetailSubView Members

		public object Model {
			set {
				availableDefList.DataContext = value;
				defTypeSelector.DataContext = value;
				dataTypeSelector.DataContext = value;
				localeSelector.DataContext = value;
				availableCount.DataContext = value;
				availableContainer.DataContext = value;

				pbContainer.DataContext = value;
			}
		}

		#endregion

		#region IQKBDefListDetailSubView Members
		/// <summary>
		/// These three setters throw NotSupportedException, so any presenter that sets them on this
		/// view fails at once.
		/// </summary>
		public IList<IVisualCommand> TypeCommands {
			set { throw new System.NotSupportedException(); }
		}

		public IList<IVisualCommand> DataTypeCommands {
			set { throw new System.NotSupportedException(); }
		}

		public bool GroupDefsByDataType {
			set { throw new System.NotSupportedException(); }
		}
		#endregion

		#region Events
		public event EventHandler DoubleClickOnRow;
		public event EventHandler Loaded;

		/// <summary>
		/// A binding transfer refreshes the model and drops the grid's sort order, so the saved
		/// sort is put back.
		/// </summary>
		private void OnTarget(object sender, System.Windows.Data.DataTransferEventArgs e) {
			sortsaver.Restore(); // reapply sorting since the model is refreshed
		}

		/// <summary>
		/// The sort is restored before subscribers are notified, so they see the grid already
		/// re-sorted.
		/// </summary>
		private void OnSelectionChangedAvailable(object sender, EventArgs e) {
			sortsaver.Restore(); // reapply sorting since the model is refreshed
			if (this.SelectionChangedAvailable != null) {
				this.SelectionChangedAvailable(sender, e);
			}
		}
		public event System.EventHandler SelectionChangedAvailable;

		private void OnSelectionChangedSelected(object sender, EventArgs e) {
			if (this.SelectionChangedSelected != null) {
				this.SelectionChangedSelected(sender, e);
			}
		}
		public event System.EventHandler SelectionChangedSelected;

		private void OnMouseDoubleClickAvailable(object sender, MouseButtonEventArgs e) {
			if (CheckOnMouseDoubleClick(sender, e) && DoubleClickOnRowAvailable != null) {
				DoubleClickOnRowAvailable(sender, e);
			}
		}
		public event EventHandler DoubleClickOnRowAvailable;

		private void OnMouseDoubleClickSelected(object sender, MouseButtonEventArgs e) {
			if (CheckOnMouseDoubleClick(sender, e) && DoubleClickOnRowSelected != null) {
				DoubleClickOnRowSelected(sender, e);
			}
		}
		public event EventHandler DoubleClickOnRowSelected;

		/// <summary>
		/// The cast throws InvalidCastException if the sender is not a DataGrid.
		/// ContainerFromElement looks for the row that contains the clicked element, so
		/// double-clicks on headers, scrollbars or empty space give no DataGridRow and are ignored.
		/// </summary>
		private bool CheckOnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
			DataGrid grid = (DataGrid)sender;

			// make sure that we double clicked a data grid row
			return (ItemsControl.ContainerFromElement(grid, e.OriginalSource as DependencyObject) is DataGridRow);
		}

		#endregion

		#region Methods
		/// <summary>
		/// Activates the host window once the grid has loaded, so keyboard input goes to the wizard
		/// straight away.
		/// </summary>
		private void OnGrid1Loaded(object sender, RoutedEventArgs e) {
			Window.GetWindow(this).Activate();
		}
		#endregion

		#region ISelectionProvider Members
		public event SelectionEventHandler SelectionChanged;

		/// <summary>
		/// Both accessors throw. The attribute only silences the analysis warning about a getter
		/// that throws.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		public IList SelectedItems {
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}
		#endregion
	}
}
