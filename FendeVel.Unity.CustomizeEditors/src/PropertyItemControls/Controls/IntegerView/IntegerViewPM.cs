/*
 * Presentation model for a signed integer property whose edits may need the user's confirmation.
 * When the item asks for confirmation, the Value setter shows a confirm dialog. It then either
 * pushes an undoable change or re-announces the unchanged value. Otherwise it defers to the base
 * range-value logic, and the caption and confirm flag are read straight from the item.
 */
using System;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Audits;
using FendeVel.Framework.Commands;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.MainView;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Framework;
using FendeVel.Framework.ActiveItems.Objects;
using Microsoft.Practices.Composite.Events;
using System.Windows.Threading;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.IntegerView
{
    public class IntegerViewPM : RangeValuePropertyItemViewPM<IPropertyIntegerItem, int>, INeedConfirmViewPM
    {
        public IntegerViewPM(IUnityContainer container) : base(container)
        {
        }

        protected override int GetDefaultValue()
        {
            return 0;
        }

        public override int Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Needs an attached item, because IsNeedConfirmBeforeApply reads item directly.
                if (IsNeedConfirmBeforeApply)
                {
                    // An equal value skips both the dialog and the undo entry, for example typing
                    // 5 over 5.
                    if (this.item != null && item.Value.CompareTo(value) != 0)
                    {
                        // Captured before the push so the undo step can restore it.
                        var oriValue = this.Value;
                        var dlgPM = this.unityContainer.Resolve<Views.DefinitionViews.ConfirmBeforeApplyDialogView.ConfirmBeforeApplyDialogPresenter>();
                        if (dlgPM.Show() == false)
                        {
                            Action back = () =>
                            {
                                FirePropertyChanged("Value");
                            };

                            // On cancel nothing is written. Raising Value later at ContextIdle,
                            // after pending binding work, makes the control read back the item's
                            // unchanged value.
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(back, System.Windows.Threading.DispatcherPriority.ContextIdle, null);

                            return;
                        }

                        PushUndoAndApply(new PropertyChainUndoable(item, "Value", value, oriValue));
                    }
                }
                else
                {
                    base.Value = value;
                }
            }
        }

        #region INeedConfirmViewPM Members

        public bool IsNeedConfirmBeforeApply
        {
            get
            {
                return item.IsNeedConfirmBeforeApply;
            }
        }

        public string ConfirmationCaption
        {
            get
            {
                return item.ConfirmationCaption;
            }
        }

        #endregion
    }
}
