/*
 * A WPF form for a connection dialog. Its Model property becomes the DataContext, so the XAML
 * binds straight to the presenter. Button clicks are passed on as the BrowseButtonSelected and
 * TestButtonSelected events. The presenter calls back through methods that switch the Browse
 * button on or off and lock or unlock the name field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// Interaction logic for GARRETRADsnView.xaml
    /// </summary>
    public partial class GarretraDsnView : UserControl, IGarretraDsnView
    {
        AbstractConnectionPresenter model;
        /// <summary>
        /// Because this starts with an empty delegate, BrowseClick can raise it even when nothing
        /// has subscribed.
        /// </summary>
        public event EventHandler BrowseButtonSelected = delegate { };
        public GarretraDsnView()
        {
            this.InitializeComponent();
        }

        private void test_Click(object sender, RoutedEventArgs e)
        {
            TestButtonSelected(this, EventArgs.Empty);
        }

        #region IDSNConnectionView Members

        public AbstractConnectionPresenter Model
        {
            get
            {
                return model;
            }
            set
            {
                this.DataContext = value;
                model = value;
            }
        }

        public void ShowString(string value)
        {
            // Calling this always throws NotSupportedException.
            throw new NotSupportedException();
        }

        public event EventHandler TestButtonSelected;
        #endregion

        private void BrowseClick(object sender, RoutedEventArgs e)
        {
            this.BrowseButtonSelected(this, EventArgs.Empty);
        }

        /// <summary>
        /// When a file override is in effect, the Browse button is disabled.
        /// </summary>
        public void SetBrowseButtonEnablement(bool isFileOverride)
        {
            this.BrowseButton.IsEnabled = !isFileOverride;
        }
        public void SetPassword(string pw)
        {
        }
        /// <summary>
        /// Focus goes to the first field that can still be edited. That is the description when the
        /// name is locked, and the name otherwise.
        /// </summary>
        public void SetNameReadOnly(bool isReadOnly)
        {
            this.dName.IsReadOnly = isReadOnly;
            if (isReadOnly)
            {
                this.dDescription.Focus();
            }
            else
            {
                this.dName.Focus();
            }
        }
    }
}
