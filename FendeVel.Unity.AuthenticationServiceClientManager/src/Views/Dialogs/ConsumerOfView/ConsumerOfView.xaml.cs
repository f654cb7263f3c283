/*
 * Code-behind for the consumer-of tab. Model is stored as the control's DataContext, so the
 * presenter assigned to it becomes the source for the XAML bindings.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView
{
    /// <summary>
    /// Interaction logic for ConsumerOfView.xaml
    /// </summary>
    public partial class ConsumerOfView : UserControl, IConsumerOfView
    {
        public ConsumerOfView()
        {
            this.InitializeComponent();
        }

        #region IConsumerOfView Members

        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion
    }
}
