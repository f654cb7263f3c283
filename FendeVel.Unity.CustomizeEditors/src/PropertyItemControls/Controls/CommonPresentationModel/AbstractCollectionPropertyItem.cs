/*
 * Base presentation model for a property edited by picking one entry from a list, with an optional
 * confirmation dialog before a choice is applied. Subclasses fill Items in LoadItems, give the
 * starting index and apply the chosen index in UpdateSelectedItem. InitPropertyItem loads the
 * items and sets the starting index without applying it. Later choices go through the
 * SelectedIndex setter, which may ask for confirmation first, while SetSelectedIndexQuiet updates
 * the index from outside with neither confirmation nor applying.
 */
using System;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView;
using System.Windows;
using System.Collections.ObjectModel;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class AbstractCollectionPropertyItem<PropertyItemT, T> :
        PropertyItemViewPMBase<PropertyItemT>, INeedConfirmViewPM
        where PropertyItemT : INeedConfirmSelectionPropertyItem
    {
        /// <summary>
        /// Backing index shared by the setter, the quiet setter and the deferred cancel action.
        /// </summary>
        protected int selectedIndex;


        public ObservableCollection<T> Items { get; protected set; }

        public virtual int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // The new index is stored before any confirmation, so UpdateSelectedItem sees it;
                // a value of -1 is stored, but nothing is applied or raised.
                int ori = selectedIndex;
                selectedIndex = value;
                if (-1 != value)
                {
                    if (IsNeedConfirmBeforeApply)
                    {
                        // A null TargetSelectIndexes means every index needs confirmation;
                        // otherwise only the listed ones do, e.g. with {3}, choosing 3 opens the
                        // dialog and choosing 1 applies at once.
                        if (item.TargetSelectIndexes == null || item.TargetSelectIndexes.Contains(value))
                        {
                            ConfirmBeforeApplyDialogPresenter dlgConfirm = unityContainer.Resolve<ConfirmBeforeApplyDialogPresenter>();
                            dlgConfirm.Title = ConfirmationCaption;
                            // An empty ConfirmationText leaves the dialog's text unchanged.
                            if (!string.IsNullOrEmpty(item.ConfirmationText))
                                dlgConfirm.Text = item.ConfirmationText;
                            if (!dlgConfirm.Show())//user cancel
                            {
                                Action acbCancel = new Action(() =>
                                {
                                    selectedIndex = ori;
                                    FireSelectedIndexChanged();
                                });
                                // On cancel, the previous index is restored and raised later at
                                // ContextIdle priority, so the revert reaches the bound control
                                // after the current selection change has finished; e.g. going from
                                // 2 to 5 and cancelling shows 2 again.
                                Application.Current.Dispatcher.BeginInvoke(acbCancel, System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                            }
                            else//user confirm, continue
                            {
                                UpdateSelectedItem();
                                FireSelectedIndexChanged();
                            }
                        }
                        else
                        {
                            UpdateSelectedItem();
                            FireSelectedIndexChanged();
                        }
                    }
                    else
                    {
                        UpdateSelectedItem();
                        FireSelectedIndexChanged();
                    }
                }

            }
        }

        public string Label { get; protected set; }

        protected void FireSelectedIndexChanged()
        {
            FirePropertyChanged("SelectedIndex");
        }
        /// <summary>
        /// For changes coming from the model: it skips confirmation and applying, and raises a
        /// change only when the value differs.
        /// </summary>
        protected void SetSelectedIndexQuiet(int value)
        {
            if (selectedIndex != value)
            {
                selectedIndex = value;
                FireSelectedIndexChanged();
            }
        }
            

        public AbstractCollectionPropertyItem(IUnityContainer container) : base(container) 
        {
            Items = new ObservableCollection<T>();
        }

        protected override void InitPropertyItem()
        {
            LoadItems();
            // Set through the field, so the starting index is neither confirmed nor applied.
            selectedIndex = DefaultSelectedIndex;
            FireSelectedIndexChanged();
        }

        protected abstract void LoadItems();
        protected abstract void UpdateSelectedItem();
        protected abstract int DefaultSelectedIndex { get; }

        public virtual bool IsNeedConfirmBeforeApply
        {
            get { return item.IsNeedConfirmBeforeApply; }
        }

        public virtual string ConfirmationCaption
        {
            get { return item.ConfirmationCaption; }
        }
    }
}
