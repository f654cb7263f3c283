/*
 * Presentation model for choosing an entity from a list. Its edit command publishes the chosen
 * entity as an OpenEntityEvent on the aggregator. A selection change to or from the none entry may
 * first ask for confirmation, and a refusal restores the old index later on the dispatcher.
 * EditCommand's enabled state, mirrored by IsEnableOpen, is recomputed on init, on each selection
 * update and when the item reports IsSelectAnExistEntity.
 */
using System;
using System.Linq;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.CustomizeEditors.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.ComponentModel;
using Microsoft.Practices.Composite.Events;
using FendeVel.Framework.Commands;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews;
using FendeVel.Unity.CustomizeEditors.Env;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.Models.IndicatorDefinition;
using FendeVel.Unity.CustomizeEditors.Service;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.ModuleRegister;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ListSelectionViews
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class EntityListSelectionViewPM : ListSelectionViewPM<IPropertyEntityListSelectionItem , IEntity>, IEditableViewPM
    {
        private IEventAggregator aggregator;
        

        protected void ExecuteEditLibFile()
        {
            // Publishes the entity at the current index. IsCommandEnabled turns the command on
            // only when that index is in range and not the none entry.
            IEntity entity = Items.ElementAt(SelectedIndex);
            aggregator.GetEvent<OpenEntityEvent>().Publish(entity);
        }

        public EntityListSelectionViewPM(IUnityContainer container, IEventAggregator aggregator)
            : base(container)
        {
            this.aggregator = aggregator;
            EditCommand = new VisualCommand(ExecuteEditLibFile);
        }

        public override int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                int ori = selectedIndex;
                // The new index is stored before any dialog, so a refused change holds the new
                // value until the deferred rollback runs.
                selectedIndex = value;
                // An index of -1 is stored but skips confirmation, the update and the change
                // notice.
                if (-1 != value)
                {
                    // Confirmation is considered only when there was no previous selection or the
                    // selection crosses the none entry, for example none to an entity or an entity
                    // to none. Moving from one entity to another never asks.
                    bool isSelectNotEqual = (ori == -1 || (Items[ori].Name == Resources.NoneItem || Items[value].Name == Resources.NoneItem));
                    bool isSelectIndexNone = (Items[value].Name == Resources.NoneItem || string.IsNullOrEmpty(Items[value].Name));
                    // Beyond that, the item must ask for confirmation, and either its definition
                    // is empty or the new entry is none or unnamed.
                    if (isSelectNotEqual && IsNeedConfirmBeforeApply && (item.IsDefinitionEmpty | isSelectIndexNone))
                    {
                        var dialog = this.unityContainer.Resolve<Views.DefinitionViews.ConfirmBeforeApplyDialogView.ConfirmBeforeApplyDialogPresenter>();
                        dialog.Title = ConfirmationCaption;
                        dialog.Text = Resources.WarningForLosingTokenConfig;
                        if (dialog.Show() == false)
                        {
                            // On refusal, the old index is restored at ContextIdle after pending
                            // binding work, and the notice makes the combo box show it again.
                            // UpdateSelectedItem is not run.
                            Action back = () =>
                            {
                                selectedIndex = ori;
                                FireSelectedIndexChanged();
                            };
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(back, System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                            return;
                        }
                        UpdateSelectedItem();
                        FireSelectedIndexChanged();
                        return;
                    }
                    UpdateSelectedItem();
                    FireSelectedIndexChanged();
                }
            }
        }

        #region IEditableViewPM implement
        public VisualCommand EditCommand { get; private set; }

        public string EditLabel { get; private set; }

        public bool IsEnableOpen { get; private set; }
        #endregion 


        protected override void PreSetItem()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            base.PreSetItem();
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            item.PropertyChanged += OnItemPropertyChanged;
            this.EditLabel = item.EditLabel;
            FirePropertyChanged("EditLabel");
            this.EditCommand.IsEnabled = IsCommandEnabled();
            this.IsEnableOpen = this.EditCommand.IsEnabled;
            FirePropertyChanged("IsEnableOpen");
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelectAnExistEntity")
            {
                this.EditCommand.IsEnabled = IsCommandEnabled();
                // IsEnableOpen is re-announced only when it actually flips.
                if (this.IsEnableOpen != this.EditCommand.IsEnabled)
                {
                    this.IsEnableOpen = this.EditCommand.IsEnabled;
                    FirePropertyChanged("IsEnableOpen");
                }
            }
        }

        protected override void UpdateSelectedItem()
        {
            base.UpdateSelectedItem();
            this.EditCommand.IsEnabled = IsCommandEnabled();
        }

        private bool IsCommandEnabled()
        {
            // A missing or empty list, an out-of-range index, or an item that does not point at an
            // existing entity disables the command.
            if (Items == null || Items.Count <=0 || SelectedIndex < 0 || SelectedIndex >= Items.Count || !item.IsSelectAnExistEntity)
            {
                return false;
            }
            // An in-range slot that is null or holds the none entry also disables it.
            return Items.ElementAt(SelectedIndex) != null && Items.ElementAt(SelectedIndex).Name != Resources.NoneItem;
        }
    }
}
