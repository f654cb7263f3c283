/*
 * Shows a dialog for editing the optimization indices held by an OptimizationParamViewPM. The
 * dialog view is resolved from the container and bound to that same view model, so edits land
 * directly on its Selected*Index properties. Only OK commits them to the property item, through
 * SaveValue.
 */
using System.Windows;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.AbstractDialog;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.OptimizationParamView
{
    public class OptimizationParaDialogPresenter : AbstractDialogPresenter
    {
        private OptimizationParamViewPM pm;

        public OptimizationParaDialogPresenter(OptimizationParamViewPM pm, IUnityContainer container)
            : base(container)
        {
            this.pm = pm;

            // The view shares the caller's view model and has no copy of its own, so cancelling
            // leaves the edited indices on the view model.
            OptimizationParaDialogView view = container.Resolve<OptimizationParaDialogView>();
            view.DataContext = this.pm;

            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.MinWidth = 230;
            this.Content = view;

            this.Title = "Optimization Parameters";
            ((VisualCommand)this.Help).Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// SaveValue turns the edited indices into an undoable change, and only when at least one
        /// of them differs from the stored value.
        /// </summary>
        protected override void ExecuteOK()
        {
            base.ExecuteOK();
            this.pm.SaveValue();
        }
    }
}
