/*
 * Code-behind for the data sample control, which the presenter drives only through write-only
 * properties. SampleStatus sets the visibility of three overlay panels, and SampledValues wraps
 * the values in ValueContainer items for the list. The remaining setters fill text blocks or set
 * data contexts for bindings.
 */
using System.Windows.Controls;
using System.Windows;
using FendeVel.Unity.DatabaseConnection.Properties;
using System.Collections.Generic;
using System.Collections;
using FendeVel.Unity.Common.Event;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.DependencyProperties;
namespace FendeVel.Unity.DatabaseConnection.Views.DataSample
{
    /// <summary>
    /// Interaction logic for DataSampleView.xaml
    /// </summary>
    public partial class DataSampleView : UserControl, IDataSampleView
    {
        public DataSampleView() {
            InitializeComponent();
        }
      
        #region Public Property
        /// <summary>
        /// Change the DataSampleView status.
        /// </summary>
        public DataSampleStatus SampleStatus {
            set
            {
                // Each status sets all three panels: Invalid shows only the cover, Fetching only
                // the progress bar, Normal none of them, and Error only the error panel. Any other
                // value changes nothing.
                switch (value)
                {
                   // Show the cover.
                    case DataSampleStatus.Invalid:
                        IsViewValid = false;
                        IsBusyingFetching = false;
                        IsDataFetched = true;
                        return;
                        
                   // Turn-on the progress bar
                    case DataSampleStatus.Fetching:
                        IsViewValid = true;
                        IsBusyingFetching = true;
                        IsDataFetched = true;
                        return;

                    // Normal mode. Fetching done already.
                    case DataSampleStatus.Normal:
                        IsViewValid = true;
                        IsBusyingFetching = false;
                        IsDataFetched = true;
                        return;

                    // Fetching issue.
                    case DataSampleStatus.Error:
                        IsViewValid = true;
                        IsBusyingFetching = false;
                        IsDataFetched = false;
                        return;
                }
            }
        }

        private bool IsViewValid {
            set
            {
                // Collapsed rather than Hidden, so a hidden panel takes no layout space.
                CoverPanel.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private bool IsBusyingFetching {
            set
            {
                ProBarPanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private bool IsDataFetched {
            set {
                ErrorPanel.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool IsSimpleView {
            set {
                // True collapses the information panel; false shows it.
                InforPanel.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public string TableName {
            set
            {
                TableNameTB.Text = value;
            }
        }

        public string DBName {
            set
            {
                DBNameTB.Text = value;
            }
        }

        public IColumn Column
        {
            set
            {                
                // The column object becomes the data context, so the markup binds to its members.
                ColumnNameTB.DataContext = value;
            }
        }

        private IList<object> sampleData;
        public IList<object> SampledValues
        {
            set
            {
                // Null is ignored, so the list keeps showing the previous values.
                if (value != null)
                {
                    sampleData = value;
                    IList<ValueContainer> containers = new List<ValueContainer>();
                    // Strings longer than 100 characters are cut to their first 100 and get "..."
                    // appended: a 150-character value shows 100 characters followed by the dots.
                    int maxLength = 100;

                    // Add "..." as anchor indicating data overflow
                    foreach (var data in sampleData) {
                        ValueContainer c = new ValueContainer();
                        if (data is string) {
                            string tmpData = data as string;
                            if (tmpData.Length > maxLength) {
                                c.Value = string.Format("{0}...", tmpData.Substring(0, maxLength));
                            } else {
                                c.Value = tmpData;
                            }
                        } else {
                            // Non-string items, such as the DBNull.Value the fetcher stores for
                            // database nulls, get a null Value.
                            c.Value = null;
                        }
                        containers.Add(c);
                    }
                    // A new list is assigned each time, replacing the shown items rather than
                    // adding to them.
                    SampleValueList.ItemsSource = containers;
                }
            }
        }

        public object SampleView
        {
            get { return this; }
        }

        public object Command {
            set {
                // The command object becomes the button's data context, so the markup binds to it.
                MoreDataButton.DataContext = value;                
            }
        }
        #endregion

        #region Private member.
        private IList<IColumn> columns;
        #endregion

        /// <summary>
        /// Wraps each sample so that list items can bind to a Value property.
        /// </summary>
        public class ValueContainer {
            public object Value {
                get;
                set;
            }
        }
    }
}
