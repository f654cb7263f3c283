/*
 * Presentation model for an unsigned integer property that can be switched between limited and
 * unlimited. IsLimited and IsUnlimited are two views of the item's single IsLimited flag, and
 * writes go through the undo stack. The item's own change notices are relayed through uiDispatcher
 * so bindings refresh both properties. The item subscription is made in InitPropertyItem and
 * dropped in PreSetItem and Dispose.
 */
using System.ComponentModel;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using System.Threading;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Audits;
using FendeVel.Framework.Commands;
using FendeVel.Unity.CustomizeEditors.Controls.SelectItemsExpander;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.IntLimitedView
{
    public class IntLimitedViewPM : RangeValuePropertyItemViewPM<IPropertyIntLimitedItem, uint>
    {
        private bool isLimited;

        public bool IsLimited
        {
            get
            {
                // With no item attached the getter reports limited, so IsUnlimited reads false.
                if (item == null)
                {
                    return true;
                }
                return (item.IsLimited);
            }
            set
            {
                if (item != null)
                {
                    // Only a real change is pushed, so setting the same value again adds no undo
                    // entry.
                    if (item.IsLimited != value)
                    {
                         PushUndoAndApply(new PropertyChainUndoable(item, "IsLimited", value, item.IsLimited));
                    }
                }
            }
        }

        public bool IsUnlimited
        {
            get
            {
                return !IsLimited;
            }
            set
            {
                // This inverts into IsLimited, so both properties share one flag and one undo
                // path.
                IsLimited = !value;
            }
        }

        public IntLimitedViewPM(IUnityContainer container)
            : base(container)
        {
            
        }

        protected override void PreSetItem()
        {
            base.PreSetItem();
            if (item != null)
            {
                // Unhooks from the outgoing item before it is replaced, so the old item no longer
                // raises refreshes here.
                this.item.PropertyChanged -= OnItemCheckedChanged;
            }
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            this.item.PropertyChanged += OnItemCheckedChanged;
            FirePropertyChanged("IsLimited");
            FirePropertyChanged("IsUnlimited");
        }

        protected override uint GetDefaultValue()
        {
            return 0U;
        }

        public override void Dispose()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnItemCheckedChanged;
            }
            base.Dispose();
        }

        private void OnItemCheckedChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsLimited")
            {
                // Both notices are posted to uiDispatcher at Render priority and fire there, not
                // on the thread that raised the item's event.
                this.uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
                {
                         FirePropertyChanged("IsLimited");
                    FirePropertyChanged("IsUnlimited");
                }));
            }
        }
    }
}
