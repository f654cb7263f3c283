/*
 * A user control that exposes a Title dependency property and shows whatever object is assigned as
 * its Model by using it as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.ServerInformationView
{
    /// <summary>
    /// Interaction logic for ServerInformationView.xaml
    /// </summary>
    public partial class ServerInformationView : UserControl, IServerInformationView
    {
        /// <summary>
        /// Registering Title as a dependency property lets XAML bind to it and receive change
        /// notifications.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ServerInformationView));

        public ServerInformationView()
        {
            InitializeComponent();
        }

        #region IServerInformationView Members

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public object Model
        {
            get { return DataContext; }
            // Model is an alias for DataContext, so assigning it rebinds every data binding in the
            // control.
            set { DataContext = value; }
        }
        #endregion
    }
}
