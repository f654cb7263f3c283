/*
 * Code-behind for the outer transport view. Its only logic is Model, which reads and writes
 * DataContext, so TransportPresenter, which assigns itself there, becomes the source for the
 * view's bindings.
 */
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;


namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
    /// <summary>
    /// Interaction logic for TransportView.xaml
    /// </summary>
    public partial class TransportView: UserControl, ITransportView
    {
        #region Constructors

        public TransportView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
        #endregion
    }
}
