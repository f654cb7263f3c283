/*
 * Hosts the fuzziness editor in a dialog. The constructor resolves the view from the container,
 * binds it to the given presentation model, and watches the model's custom part so OK turns on
 * after an edit. Write-only properties let callers pick the tab, toggle OK, and lock the custom
 * tab together with its reset commands.
 */
using Microsoft.Practices.Unity;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Commands;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView
{
    public class FuzzinessDialogPresenter : AbstractDialogPresenter
    {
        FuzzinessViewPM pm;
        FuzzinessDialogView view;

        public int SelectedTab
        {
            set
            {
                view.SelectedTabIndex = value;
            }
        }

        public bool IsOKEnable
        {
            set
            {
                this.OK.IsEnabled = value;
            }
        }

        public bool IsCustomTabEnable
        {
            set
            {
                view.IsCustomTabEnable = value;
                // The three reset commands follow the same flag as the custom tab's contents, so
                // they cannot be used while that tab is locked.
                this.pm.ResetToHigh.IsEnabled = value;
                this.pm.ResetToLow.IsEnabled = value;
                this.pm.ResetToMedium.IsEnabled = value;
            }
        }

        public FuzzinessDialogPresenter(FuzzinessViewPM pm, IUnityContainer container)
            : base(container)
        {
            this.pm = pm;
            this.view = container.Resolve<FuzzinessDialogView>();
            this.view.DataContext = this.pm;
            this.pm.CustomModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CustomModel_PropertyChanged);
            this.Content = this.view;

            this.Height = 600;
            this.Title = "Fuzziness";
        }

        /// <summary>
        /// This only switches OK on, never off. Once any property change leaves CustomModel
        /// reporting IsChanged, OK stays enabled until a caller clears it through IsOKEnable.
        /// </summary>
        void CustomModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.OK.IsEnabled == false && pm.CustomModel.IsChanged == true)
            {
                this.OK.IsEnabled = true;
            }
        }

        protected override void ExecuteOK()
        {
            base.ExecuteOK();
        }
    }
}
