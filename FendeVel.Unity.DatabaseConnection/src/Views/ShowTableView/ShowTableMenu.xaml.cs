/*
 * Table menu control whose Model is simply its DataContext, so whatever object is assigned becomes
 * the binding source inherited by the elements of its XAML.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// ShowTableMenu.xaml 的交互逻辑
    /// </summary>
    public partial class ShowTableMenu : UserControl, IShowTableMenu
    {        
        public ShowTableMenu()
        {
            this.InitializeComponent();
        }

        #region IShowTableMenu Members

        /// <summary>
        /// 获取或设置dataContext
        /// </summary>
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
