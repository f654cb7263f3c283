/*
 * Edits an optimization-parameter item through a dialog, not inline. The open command copies the
 * item's three stored indices into editable properties and shows the dialog. The option lists for
 * the dialog come from PropertyItemFactory. When the dialog is confirmed, SaveValue compares the
 * edited indices with the item's value. If any of them differ, it records an undoable step that
 * swaps the whole ParameterOptimization value.
 */
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Controls.MatchcodeOptionsView;
using FendeVel.Framework.Commands;
using FendeVel.Unity.CustomizeEditors.ControlObjects;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Framework.Views.AbstractDialog;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.OptimizationParamView
{
    public class OptimizationParamViewPM : PropertyItemViewPMBase<IPropertyOptimizationParamItem>
    {
        public VisualCommand OpenCommand { get; private set; }

        public IList<string> Resources { get; private set; }
        public IList<string> Depthes { get; private set; }
        public IList<string> InputLengthes { get; private set; }

        public int SelectedResourceLimitIndex { get; set; }
        public int SelectedTreeDepthIndex { get; set; }
        public int SelectedInputLengthIndex { get; set; }

        public OptimizationParamViewPM(IUnityContainer container)
            : base(container)
        {
            OpenCommand = new VisualCommand(this.OpenOptimizationParaDialog);
            OpenCommand.IsEnabled = true;

            this.Resources = PropertyItemFactory.GetResourcesNames();
            this.Depthes = PropertyItemFactory.GetDepthesNames();
            this.InputLengthes = PropertyItemFactory.GetInputLengthesNames();
        }

        /// <summary>
        /// Nothing is cached here, because the item's values are read each time the dialog opens.
        /// </summary>
        protected override void InitPropertyItem()
        {
        }

        private void OpenOptimizationParaDialog()
        {
            // Reloading from the item discards indices left over from an earlier cancelled dialog.
            // Every opening starts from the stored value.
            SelectedInputLengthIndex = item.Value.SelectedInputLengthIndex;
            SelectedResourceLimitIndex = item.Value.SelectedResourceLimitIndex;
            SelectedTreeDepthIndex = item.Value.SelectedTreeDepthIndex;
            ((AbstractDialogPresenter)new OptimizationParaDialogPresenter(this, this.unityContainer)).Show();
        }

        public void SaveValue()
        {
            // If all three indices are unchanged, no undo step is created.
            if (SelectedInputLengthIndex != item.Value.SelectedInputLengthIndex ||
                SelectedResourceLimitIndex != item.Value.SelectedResourceLimitIndex ||
                SelectedTreeDepthIndex != item.Value.SelectedTreeDepthIndex)
            {

                // The old snapshot is a separate object built from the current fields, so Undo can
                // restore these numbers.
                ParameterOptimization oldPO = new ParameterOptimization()
                {
                    SelectedInputLengthIndex = item.Value.SelectedInputLengthIndex,
                    SelectedResourceLimitIndex = item.Value.SelectedResourceLimitIndex,
                    SelectedTreeDepthIndex = item.Value.SelectedTreeDepthIndex
                };

                ParameterOptimization newPO = new ParameterOptimization()
                {
                    SelectedInputLengthIndex = SelectedInputLengthIndex,
                    SelectedResourceLimitIndex = SelectedResourceLimitIndex,
                    SelectedTreeDepthIndex = SelectedTreeDepthIndex
                };

                PushUndoAndApply(new ParameterOptimizationUndoable(item, oldPO, newPO));
            }
        }

        /// <summary>
        /// Undo and Redo replace item.Value with one of the two stored snapshots. They do not
        /// change individual fields.
        /// </summary>
        public class ParameterOptimizationUndoable : AbstractUndoable
        {

            private IPropertyOptimizationParamItem item;
            private ParameterOptimization oldPO;
            private ParameterOptimization newPO;

            public ParameterOptimizationUndoable(IPropertyOptimizationParamItem item, ParameterOptimization oldPO, ParameterOptimization newPO)
            {
                this.item = item;
                this.oldPO = oldPO;
                this.newPO = newPO;
            }

            public override void Redo()
            {
                item.Value = newPO;
            }

            public override void Undo()
            {
                item.Value = oldPO;
            }
        }
    }
}
