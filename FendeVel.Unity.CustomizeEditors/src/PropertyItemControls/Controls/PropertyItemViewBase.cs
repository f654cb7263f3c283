using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls
{
    /// <summary>
    /// 實作IPropertyItemView的Base Absttract 
    /// </summary>
    public class PropertyItemViewBase : UserControl, IPropertyItemView
    {
        /// <summary>
        /// pm
        /// </summary>
        protected IPropertyItemViewPM pm;

        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="pm">實作IPropertyItemViewPM的PM</param>
        public PropertyItemViewBase(IPropertyItemViewPM pm)
        {
            // The PM becomes the DataContext, so XAML bindings resolve against it.
            this.pm = pm;
            this.DataContext = this.pm;
        }

        /// <summary>
        /// 設定為該View負責呈現的IPropertyItem
        /// </summary>
        public IPropertyItem Item
        {
            set
            {
                // InitPM runs only after the PM has the item, so overrides can rely on it being
                // set.
                this.pm.Item = value;
                this.InitPM();
            }
        }

        /// <summary>
        /// 當設定完Item的時後被呼叫
        /// </summary>
        protected virtual void InitPM()
        {
            // Do Nothing
        }

        #region IPropertyItemView 成員

        /// <summary>
        /// dispose 函數
        /// </summary>
        public virtual void Dispose()
        {
            // DataContext is cleared before the PM is disposed so bindings stop reading a disposed
            // PM.
            this.DataContext = null;
            this.pm.Dispose();
        }

        #endregion
    }
}
