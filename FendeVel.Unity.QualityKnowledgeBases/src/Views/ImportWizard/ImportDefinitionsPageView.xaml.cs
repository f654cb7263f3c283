/*
 * Code-behind for the definitions page view. It exposes its regions, data grid and binding
 * contexts as write-only setters that the presenter fills. It also saves the grid's sort order so
 * the order can be restored when bound data changes. The selection members exist only to satisfy
 * the interface and throw or are never raised.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Unity.Common;
    using QualityKnowledgeBases.Objects;
    using System.Collections;

    /// <summary>
    /// Interaction logic for ImportDefinitionsPageView.xaml
    /// </summary>
    public partial class ImportDefinitionsPageView : FileDetailsView.IQKBDetailSubView, ISelectionProvider
    {
        public bool OptReplace { get; set; }
        public bool OptForce   { get; set; }
        public bool OptSim     { get; set; }

        /// <summary>
        /// Holds the available-definitions grid's sort state, so the sort can be reapplied after
        /// its items are replaced.
        /// </summary>
        private SortSaver sortsaver;
        
        public ImportDefinitionsPageView()
        {
            InitializeComponent();
            sortsaver = new SortSaver(availableDefList);

            // Applies the system culture to the grid, so values it formats follow the user's
            // regional settings.
            Common.Miscellaneous.DataGridHelper.ApplySystemCulture(availableDefList);

            Grid1.Loaded += OnGrid1Loaded;
        }

        #region ISelectionProvider Members

        /// <summary>
        /// Both accessors throw NotSupportedException, so callers must not read or write the
        /// selection through this view.
        /// </summary>
        public IList SelectedItems
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

#pragma warning disable 67
        public event SelectionEventHandler SelectionChanged;
#pragma warning restore 67

        #endregion

        #region IQKBDetailSubView Members

        /// <summary>
        /// Sets only the find button's DataContext, so that button can bind to a command source
        /// that differs from the page model.
        /// </summary>
        public object Commands
        {
            set
            {
                findBtn.DataContext = value;
            }
        }

        public object ProgressBarView
        {
            set
            {
                pBarRegion.Content = value;
            }
        }

        public DataGrid Grid { get { return availableDefList; } }

        public object FindPane
        {
            set
            {
                findPaneRegion.Content = value;
            }
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
            }
        }

        public event EventHandler DoubleClickOnRow;

        #endregion

        #region Details View

        public event EventHandler Loaded;

        #endregion

		/// <summary>
		/// Handles a binding target update. Reapplying the saved sort keeps the grid's order when
		/// the bound list is refreshed.
		/// </summary>
		private void OnTarget(object sender, DataTransferEventArgs e)
		{
            sortsaver.Restore();
		}

        /// <summary>
        /// Brings the host window to the front once Grid1 has loaded.
        /// </summary>
        private void OnGrid1Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Activate();
        }
    }
}
