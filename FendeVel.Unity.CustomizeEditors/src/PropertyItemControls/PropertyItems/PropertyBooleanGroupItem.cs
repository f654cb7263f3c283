/*
 * A boolean property item that owns a PropertyItemGroup built from the given children and exposes
 * that group's children as Properties. IsEditable, IsContainerEditable and RefireChanged are
 * pushed down to every non-null child. The group raises INNER_PROPERTY_CHANGED when a child
 * changes, and this item listens to the group. Any group change other than IsEditable is raised
 * again here as INNER_PROPERTY_CHANGED, so a child value change climbs through the group to this
 * item's listeners.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyBooleanGroupItem : SimpleValuePropertyItemBase<bool>, IPropertyBooleanGroupItem
    {
        private PropertyItemGroup group;
        public PropertyBooleanGroupItem(string label, bool value, IList<IPropertyItem> properties)
            : base(label, value, typeof(IPropertyBooleanGroupItem))
        {
            group = new PropertyItemGroup(label, properties);
            if(group!=null)
                group.PropertyChanged+=new PropertyChangedEventHandler(OnInnerPropertyChanged);
        }

        public PropertyBooleanGroupItem(string label, bool value, IList<IPropertyItem> properties, bool isNeedConfirmBeforeApply)
            :this(label, value, properties)
        {
            this.IsNeedConfirmBeforeApply   = isNeedConfirmBeforeApply;
        }

        public override bool IsEditable
        {
            get
            {
                return base.IsEditable;
            }
            set
            {
                // This item's own flag is set first, then each non-null child's flag. The group
                // object's own IsEditable is never set; only its children are.
                base.IsEditable = value;
                foreach (IPropertyItem p in this.Properties)
                {
                    if (p != null)
                        p.IsEditable = value;
                }
            }
        }

        public override bool IsContainerEditable
        {
            get
            {
                return base.IsContainerEditable;
            }
            set
            {
                base.IsContainerEditable = value;
                foreach (IPropertyItem p in this.Properties)
                {
                    if (p != null)
                        p.IsContainerEditable = value;
                }
            }
        }

        /// <summary>
        /// base.RefireChanged is not called, so only the children refire. Each child's notice then
        /// comes back up through the group as INNER_PROPERTY_CHANGED.
        /// </summary>
        public override void RefireChanged()
        {
            foreach (IPropertyItem p in this.Properties)
            {
                if (p != null)
                    p.RefireChanged();
            }
        }

        /// <summary>
        /// Any other name, including INNER_PROPERTY_CHANGED from the group, is collapsed into a
        /// single INNER_PROPERTY_CHANGED notice.
        /// </summary>
        protected void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //只有value的变化才能通知上层，因为在修改group的editable的时候会被调用！
            if (e.PropertyName != "IsEditable")
                this.FirePropertyChanged(INNER_PROPERTY_CHANGED);
        }

        /// <summary>
        /// This is the group's live collection, so children added to it later are subscribed by the
        /// group's collection handler.
        /// </summary>
        public IList<IPropertyItem> Properties
        {
            get
            {
                return group.Properties;
            }
        }

        public bool IsNeedConfirmBeforeApply { get; private set; }

        public string ConfirmationCaption { get; private set; }

        public string ConfirmationText { get; private set; }
    }
}
