/*
 * Code-behind for a user control whose IsReadOnly dependency property drives its three tabs: each
 * change runs a static callback that sets the IsEnabled of SuggestionsTab, OperationsTab and
 * CostsTab to the opposite of the new value.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView
{
    /// <summary>
    /// FuzzinessItemView.xaml 的交互逻辑
    /// </summary>
    public partial class FuzzinessItemView : UserControl
    {
        #region 依赖属性

        /// <summary>
        /// 只读
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// No default is given, so the bool default of false applies, and the callback does not run
        /// for that default; the tabs keep their XAML state until the first real change.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
           DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(FuzzinessItemView),
               new PropertyMetadata(OnIsReadOnlyCallback));

        /// <summary>
        /// 当IsReadOnly属性更改时调用
        /// </summary>
        static void OnIsReadOnlyCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FuzzinessItemView view = obj as FuzzinessItemView;
            // Starts at true so that a null new value disables the tabs.
            bool isReadOnly = true;
            if (e.NewValue != null)
            {
                isReadOnly = (bool)e.NewValue;
            }
            view.SuggestionsTab.IsEnabled = !isReadOnly;
            view.OperationsTab.IsEnabled = !isReadOnly;
            view.CostsTab.IsEnabled = !isReadOnly;
        }

        #endregion

        public FuzzinessItemView()
        {
            InitializeComponent();
        }

    }
}
