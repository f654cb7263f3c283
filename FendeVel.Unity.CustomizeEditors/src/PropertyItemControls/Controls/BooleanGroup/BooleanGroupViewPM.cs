/*
 * Holds the on/off value of a boolean group itself, defaulting to true. Without confirmation, a
 * write goes straight to the base class. With confirmation, a dialog is shown first, and only an
 * accepted change is recorded on the item as an undoable change.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.BooleanGroup
{
    /// <summary>
    /// Presentation Model for UBooleanGroup
    /// </summary>
    public class BooleanGroupViewPM
        : SimpleValuePropertyItemViewPM<IPropertyBooleanGroupItem, bool>, INeedConfirmViewPM
    {
        public BooleanGroupViewPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override bool GetDefaultValue()
        {
            return true;
        }

        public override bool Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The flag is read from the item, so an item must be assigned before Value is
                // written.
                if (IsNeedConfirmBeforeApply)
                {
                    if (item != null)
                    {
                        // Writing the value the item already holds shows no dialog and records
                        // nothing.
                        if (item.Value.CompareTo(value) != 0)
                        {
                            // push the modified value back to the item
                            bool oldValue = Value;

                            AbstractDialogPresenter pXxCtlCustomization = unityContainer.Resolve<ConfirmBeforeApplyDialogPresenter>();
                            if (!pXxCtlCustomization.Show())
                            {
                                // On refusal the notification is queued at ContextIdle, so it runs
                                // after the current binding write finishes; the control then
                                // re-reads Value and drops the user's change.
                                Action UpdataView = () => FirePropertyChanged("Value");
                                Application.Current.Dispatcher.BeginInvoke(UpdataView, DispatcherPriority.ContextIdle, null);

                                return;
                            }

                            // Carries both the new and the old value so the undo stack can restore
                            // the previous state.
                            PushUndoAndApply(new PropertyChainUndoable(item, "Value", value, oldValue));
                        }
                    }
                }
                else
                {
                    base.Value = value;
                }
            }
        }

        public bool IsNeedConfirmBeforeApply { get { return item.IsNeedConfirmBeforeApply; } }

        public string ConfirmationCaption { get { return item.ConfirmationCaption; } }
    }
}
