namespace FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    using FendeVel.Unity.Common.Miscellaneous;

    /// <summary>
    /// Interaction logic for DataTypeManagerView.xaml.
    /// </summary>
    public partial class DataTypeManagerView : UserControl, IDataTypeManagerView
    {
        /// <summary>
        /// The datatype presentation model.
        /// </summary>
        private DataTypeMgrPM model;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTypeManagerView"/> class.
        /// </summary>
        public DataTypeManagerView()
        {
            this.InitializeComponent();
            // Subscribed in code rather than XAML because the handler only keeps the selection
            // visible and does not touch the model.
            this.grid.SelectionChanged += this.OnSelectionChanged;

            // apply system locale, needed for grid's validation template
            DataGridHelper.ApplySystemCulture(this.grid);
        }

        /// <summary>
        /// Called when selection has been changed. Keeps selected item in view visible.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.grid.SelectedItem != null)
            {
                // Scrolling is deferred until the grid has finished updating its selection and
                // layout; scrolling straight away can miss a row that was just added.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() => this.grid.ScrollIntoView(this.grid.SelectedItem)));
            }
        }

        /// <summary>
        /// Called when data grid mouse down. Focuses into name text field if current selection requires
        /// correction.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The mouse button event args.
        /// </param>
        private void OnDataGridPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // While the current item is invalid, the click is swallowed so the selection cannot
            // move away, and focus goes back to the name field. This needs Model to have been set
            // first.
            if (!this.model.IsValid)
            {
                e.Handled = true;
                // Focus is deferred so it is not taken back by the grid's own handling of the
                // mouse down.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() => this.DataTypeNameText.Focus()));
            }
        }

        #region IDataTypeManagerView implementation

        /// <summary>
        /// Sets model for the view.
        /// </summary>
        public DataTypeMgrPM Model
        {
            set
            {
                // DataContext drives the bindings; the separate field lets the code-behind read
                // IsValid without a cast.
                this.DataContext = value;
                this.model = value;
            }
        }

        /// <summary>
        /// Gets view for data type.
        /// </summary>
        public object DataTypeView
        {
            get
            {
                return this.grid;
            }
        }

        /// <summary>
        /// Gets view for data type token.
        /// </summary>
        public object DataTokenView
        {
            get
            {
                return this.tokenList;
            }
        }
        #endregion

        /// <summary>
        /// Focuses into name text field. Executes always when new data type is created and after duplicate.
        /// </summary>
        public void FocusNameTextField()
        {
            // With nothing selected, the name field's context is null and there is nothing to
            // edit.
            if (this.grid.SelectedItem != null)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                {
                    this.DataTypeNameText.Focus();
                    // Puts the caret at the end of the generated name, so the user can append to
                    // it rather than type over it.
                    this.DataTypeNameText.SelectionStart = this.DataTypeNameText.Text.Length;
                }));
            }
        }
    }
}
