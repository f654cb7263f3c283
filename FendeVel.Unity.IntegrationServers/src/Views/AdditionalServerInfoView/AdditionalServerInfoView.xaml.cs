/*
 * A WPF user control whose Model property simply reads and writes DataContext. When the additional
 * server info presenter assigns itself as Model, it becomes the binding source for this control's
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views.AdditionalServerInfoView
{
    /// <summary>
    /// Interaction logic for AdditionalServerInfoView.xaml
    /// </summary>
    public partial class AdditionalServerInfoView : UserControl, IAdditionalServerInfoView
    {
        public AdditionalServerInfoView()
        {
            InitializeComponent();
        }

        #region IAdditionalServerInfoView Members

        public object Model
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
    }
}
