/*
 * Code-behind of the folder browser; Model is its data context, so bindings read the presenter.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views
{
    public partial class EntitiesDialogView : UserControl, IEntitiesDialogView
    {
        public EntitiesDialogView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
