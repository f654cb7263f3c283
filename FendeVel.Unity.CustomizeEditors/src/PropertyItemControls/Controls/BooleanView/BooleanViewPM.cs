/*
 * Holds a single boolean property value for BooleanView, defaulting to true. A write goes straight
 * to the base class unless the item demands confirmation. In that case a dialog resolved from the
 * container must be accepted, and the change is then recorded on the item as an undoable change
 * holding the old and new values.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.BooleanView
{
    /// <summary>
    /// Presentation Model for BooleanView
    /// </summary>
    public class BooleanViewPM : SimpleValuePropertyItemViewPM<IPropertyBooleanItem, bool>, INeedConfirmViewPM
    {
        public BooleanViewPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override bool GetDefaultValue()
        {
            return true;
        }

        /// <summary>
        /// Adds nothing beyond the base initialisation.
        /// </summary>
        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
        }


        public override bool Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Reads the item without a null check, so an item must be set before a write.
                if (IsNeedConfirmBeforeApply)
                {
                    if (item != null)
                    {
                        // CompareTo returns 0 for equal booleans, so writing the current value
                        // again skips the dialog.
                        if (item.Value.CompareTo(value) != 0)
                        {
                            // push the modified value back to the item
                            bool oldValue = Value;

                            AbstractDialogPresenter pXxCtlCustomization = unityContainer.Resolve<ConfirmBeforeApplyDialogPresenter>();
                            if (!pXxCtlCustomization.Show())
                            {
                                // A refused change only re-raises Value at ContextIdle, after the
                                // current binding update, so the control re-reads and shows the
                                // unchanged value.
                                Action UpdataView = () => FirePropertyChanged("Value");
                                Application.Current.Dispatcher.BeginInvoke(UpdataView, DispatcherPriority.ContextIdle, null);

                                return;
                            }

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

        /// <summary>
        /// Both confirmation properties pass straight through to the item.
        /// </summary>
        public bool IsNeedConfirmBeforeApply { get { return item.IsNeedConfirmBeforeApply; } }

        public string ConfirmationCaption { get { return item.ConfirmationCaption; } }
    }
}
