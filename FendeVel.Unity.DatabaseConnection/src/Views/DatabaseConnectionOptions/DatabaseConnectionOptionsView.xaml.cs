using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.DatabaseConnection.Properties;
using static FendeVel.Unity.DatabaseConnection.Objects.Types;
using FendeVel.Unity.Common.Controls;


namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions
{
    public partial class DatabaseConnectionOptionsView : UserControl, IDatabaseConnectionOptionsView, IOptionsPanelView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// These fields hold the values the XAML bindings read and write, and their properties raise
        /// change notification, so code that sets them later refreshes the controls.
        /// </summary>
        private Int32       _defaultFilterSize = 0;
        private string      _tablePrefixFilter = null;
        private bool        _expandFedDSNs     = true;


        public DatabaseConnectionOptionsView()
        {
            // set BindingSource 
            this.InitializeComponent();
            // The view is its own binding source, so every binding path in the XAML names a
            // property of this class.
            DataContext = this;
        }


        /// <summary>
        /// Gets or Sets the DefaultFilterSize property to be displayed in the DatabaseConnectionOptionsView
        /// </summary>
        public Int32 DefaultFilterSize
        {
            get { return this._defaultFilterSize; }
            set { this._defaultFilterSize = value; this.OnPropertyChanged("DefaultFilterSize"); }
        }

        /// <summary>
        /// Gets or sets the database connection options model.
        /// </summary>
        /// <value>
        /// The database connection options model.
        /// </value>
        public Object Model
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the TableTypeFilter property to be displayed in the DatabaseConnectionOptionsView
        /// </summary>
        public string TableTypeFilter
        {
            // This property reads and writes the text box directly because the XAML gives
            // tableTypeFilter no binding.
            get { return this.tableTypeFilter.Text; }
            set { this.tableTypeFilter.Text = value; }
        }

        /// <summary>
        /// Gets or Sets the TablePrefixFilter property to be displayed in the DatabaseConnectionOptionsView
        /// </summary>
        public string TablePrefixFilter
        {
            get { return this._tablePrefixFilter; }
            set { this._tablePrefixFilter = value; this.OnPropertyChanged("TablePrefixFilter"); }
        }

        /// <summary>
        /// Gets or Sets the ExpandFedDSNs to be displayed in the DatabaseConnectionOptionsView
        /// </summary>
        public bool ExpandFedDSNs
        {
            get { return this._expandFedDSNs; }
            set { this._expandFedDSNs = value; this.OnPropertyChanged("ExpandFedDSNs"); }
        }

        /// <summary>
        /// Resets the defaults.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void resetDefaults_Click(object sender, RoutedEventArgs e)
        {
            // set these defaults on the setting because the setting are bound to the object
            // then reset the model with these defaults and reset the view
            Settings.Default.DbSaveCredentials                      = DbSaveType.USER;
            global::FendeVel.Unity.Common.Properties.Settings.Default.DbDefaultFilterSize = 500;
            // Setting the text, rather than the field, lets the TwoWay binding push 500 back into
            // DefaultFilterSize and clear any error left on the box.
            this.defaultFilterSize.Text                             = "500";
            
            // Each chained assignment writes the same literal to the control and to the shared
            // setting, so the two start out equal.
            global::FendeVel.Unity.Common.Properties.Settings.Default.TableTypeFilter     = this.tableTypeFilter.Text = "'TABLE','VIEW','ALIAS','SYNONYM'";
            // An empty prefix also runs through FilterValidationRule, so the filter service's
            // verdict on an empty filter decides whether the box shows an error after a reset.
            global::FendeVel.Unity.Common.Properties.Settings.Default.TablePrefixFilter   = this.tablePrefixFilter.Text = "";

            // save the settings
            Settings.Default.Save();
            global::FendeVel.Unity.Common.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Gets a value indicating whether all the data on this view is valid, or throws an exception if this can not be determined.
        /// </summary>
        /// <exception cref="System.Exception">Thrown if the validity of the data could not be determined.</exception>
        public bool IsDataValid
        {
            // Only the filter size box is checked, so an error from FilterValidationRule on the
            // prefix box does not make this false.
            get { return Validation.GetErrors(defaultFilterSize).Count == 0; }
        }
    }
}
