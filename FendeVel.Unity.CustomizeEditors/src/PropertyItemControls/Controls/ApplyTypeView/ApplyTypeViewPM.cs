/*
 * Presentation model that shows a property item's IsElement flag as two opposite booleans, IsSub
 * and IsFull, plus two read-only captions taken from the item. Edits from the view do not write to
 * the item directly: they go through PushUndoAndApply as property-chain undoables, so they can be
 * undone. The model listens to the item's PropertyChanged, so changes made elsewhere, including
 * undo and redo, reach the view. It detaches in PreSetItem and Dispose and attaches again in
 * InitPropertyItem.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ApplyTypeView
{
    public class ApplyTypeViewPM : LabelPropertyItemViewPMBase<PropertyApplyTypeItem>
    {
        public bool IsSub
        {
            // With no item, the view shows the sub option as chosen.
            get { return item == null ? true : item.IsElement; }
            set
            {
                // Only a real change is recorded, so clicking the current option again adds no
                // undo step. The arguments are item, property name, new value and old value.
                if (item != null && item.IsElement != value)
                {
                    this.PushUndoAndApply(new PropertyChainUndoable(this.item, "IsElement", value, item.IsElement));
                }
            }
        }

        public bool IsFull
        {
            get { return !this.IsSub; }
            set { this.IsSub = !value; }
        }

        public string SubText
        {
            get { return item != null ? item.SubText : ""; }
        }

        public string FullText
        {
            get { return item != null ? item.FullText : ""; }
        }

        public ApplyTypeViewPM(IUnityContainer container)
            : base(container)
        { }

        protected override void PreSetItem()
        {
            base.PreSetItem();
            if (item != null)
            {
                item.PropertyChanged -= OnItemCheckedChanged;
            }
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            // Item is used here without a null check, so an item must be set when this runs. The
            // four notifications refresh every binding for the new item.
            item.PropertyChanged += OnItemCheckedChanged;
            FirePropertyChanged("IsSub");
            FirePropertyChanged("IsFull");
            FirePropertyChanged("SubText");
            FirePropertyChanged("FullText");
        }

        public override void Dispose()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnItemCheckedChanged;
            }
            base.Dispose();
        }
        #region Event Handler
        private void OnItemCheckedChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsElement")
            {
                // BeginInvoke queues the refresh on the UI dispatcher at Render priority and
                // returns at once, so the bindings update after this handler finishes.
                this.uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(
                    () =>
                    {
                        FirePropertyChanged("IsSub");
                        FirePropertyChanged("IsFull");
                    })
                 );
            }
        }
        #endregion
    }
}
