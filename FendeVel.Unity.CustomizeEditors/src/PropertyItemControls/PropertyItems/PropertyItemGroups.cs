/*
 * A labelled container of property item groups. The constructor subscribes to each non-null group
 * and raises any group change other than IsEditable as INNER_PROPERTY_CHANGED. IsEditable,
 * IsContainerEditable and RefireChanged are pushed down to every non-null group. Groups is the
 * caller's list as given, so groups added to it later are not subscribed.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyItemGroups : LabelPropertyItemBase, IPropertyItemGroups
    {
        public IList<IPropertyItemGroup> Groups { get; private set; }

        public PropertyItemGroups(string label, IList<IPropertyItemGroup> groups)
            : base(label, typeof(IPropertyItemGroups))
        {
            this.Groups     = groups;

            // A null groups list throws here, because it is enumerated without a check.
            foreach (IPropertyItemGroup g in groups)
            {
                if (g != null)
                    g.PropertyChanged += new PropertyChangedEventHandler(OnInnerPropertyChanged);
            }
        }

        public override bool IsEditable 
        {
            get
            {
                return base.IsEditable;
            }
            set
            {
                // Each group in turn passes the flag on to its own children.
                base.IsEditable     = value;
                foreach (IPropertyItemGroup g in this.Groups)
                {
                    if (g != null)
                        g.IsEditable = value;
                }
            }
        }

        /// <summary>
        /// IsContainerEditable的父是对虚拟类的调用
        /// </summary>
        public override bool IsContainerEditable
        {
            get
            {
                return base.IsContainerEditable;
            }
            set
            {
                base.IsContainerEditable = value;
                foreach (IPropertyItemGroup g in this.Groups) 
                {
                    if (g != null) 
                        g.IsContainerEditable = value;
                }
            }
        }

        /// <summary>
        /// base.RefireChanged is not called. A group refiring its children comes back here as
        /// INNER_PROPERTY_CHANGED.
        /// </summary>
        public override void RefireChanged()
        {
            foreach (IPropertyItemGroup g in this.Groups)
            {
                if (g != null)
                    g.RefireChanged();
            }
        }

        /// <summary>
        /// A group's INNER_PROPERTY_CHANGED is raised again here under the same name, so a child
        /// change climbs two levels.
        /// </summary>
        private void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //只有value的变化才能通知上层，因为在修改group的editable的时候会被调用！
            if (e.PropertyName != "IsEditable")
                this.FirePropertyChanged(INNER_PROPERTY_CHANGED);
        }
    }
}
