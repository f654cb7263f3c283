/*
 * Base property item that raises PropertyChanged by name and records its view type as the full
 * name of the interface type passed in. It holds its own editable flag, which is combined with a
 * container flag. RefireChanged is an empty hook that subclasses extend to raise their
 * notifications again.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.Utils;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// 實作IPropertyItem的Base Abstract
    /// </summary>
    public class PropertyItemBase : IPropertyItem
    {
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(IPropertyItem)即可。 </param>
        public PropertyItemBase(Type interfaceType)
        {
            ViewType = interfaceType.ToString();
            // Only this item's own flag starts true. isContainerEditable starts false, so
            // IsEditable reads false until a container enables it.
            isEditable = true;
        }

        #region INotifyPropertyChanged 成員
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region IPropertyItem 成員
        public string Name { get; set; }
        public string ViewType { get; private set; }

        protected bool isEditable;
        public virtual bool IsEditable
        {
            get { return this.isEditable && this.IsContainerEditable; }
            set
            {
                if (this.isEditable != value)
                {
                    this.isEditable = value;
                    FirePropertyChanged("IsEditable");
                }
            }
        }
        protected bool isContainerEditable;
        public virtual bool IsContainerEditable
        {
            get { return this.isContainerEditable; }
            set
            {
                if (this.isContainerEditable != value)
                {
                    this.isContainerEditable = value;
                    // Raises IsEditable rather than IsContainerEditable, because the combined
                    // getter is the value that bindings see change.
                    FirePropertyChanged("IsEditable");
                }
            }
        }

        public virtual void RefireChanged()
        {
        }
        #endregion

        /// <summary>
        /// Property name that list items raise when their inner collection changes.
        /// </summary>
        protected static readonly string INNER_PROPERTY_CHANGED = "INNER_PROPERTY_CHANGED";
    }
}
