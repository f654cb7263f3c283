/*
 * Code-behind for the table view's toolbar: the presenter assigns itself as Model, which is the
 * control's DataContext, so the toolbar's bindings resolve against the presenter's commands.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// Interaction logic for ShowTableToolBar.xaml
    /// </summary>
    public partial class ShowTableToolBar : UserControl, IShowTableToolBar
    {
        #region Constructors (1)

        public ShowTableToolBar()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties (1)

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

        #endregion Properties
    }
}
