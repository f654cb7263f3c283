using System;
using System.Windows;
using System.Windows.Controls;


namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
    /// <summary>
    /// Interaction logic for NewFolderDialogView.xaml
    /// </summary>
    public partial class NewFolderDialogView : UserControl
    {

        public NewFolderDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the model object.
        /// </summary>
        /// <value>An <see cref="Object">Object</see> that represents the presentation model.</value>
        /// <remarks>This property can be used as a convenient way to retrieve the model.</remarks>
        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
