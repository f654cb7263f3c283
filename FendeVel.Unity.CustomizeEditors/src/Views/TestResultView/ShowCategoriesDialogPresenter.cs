/*
 * Runs a non-modal dialog listing categories for the entity resolved from the container, using a
 * tree data table view resolved by type name. Show opens it and disables the first command
 * registered with ShowCategories. IsOpen tracks the open state, and clearing it closes the dialog.
 * Cancel and Dispose both clear the flag and raise a "Close" PropertyChanged notice before running
 * the base behavior.
 */
using System.Windows;

using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class ShowCategoriesDialogPresenter : AbstractDialogPresenter
    {
        /// <summary>
        /// Acts only on a real change. Setting false runs ExecuteCancel, which writes the field
        /// directly, so it does not recurse. Setting true only records the flag.
        /// </summary>
        public bool IsOpen
        {
            get { return this.isOpen; }
            set
            {
                if (this.isOpen != value)
                {
                    this.isOpen = value;
                    if (!value) this.ExecuteCancel();
                }
            }
        }

        public ITestResult Result
        {
            set { this.view.Model = value; }
        }


        #region Constructors (1)

        public ShowCategoriesDialogPresenter(IUnityContainer container, IDefinitionCommands cmdDefintion)
            : base(container)
        {
            this.container = container;
            this.cmdDefintion = cmdDefintion;
            this.IsModal = false;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            // The title uses the Name of the IEntity resolved from the container when the dialog
            // is constructed.
            this.Title = string.Format(Resources.ShowCategoriesDialogTitleFmt,
                 this.container.Resolve<IEntity>().Name);
            this.OK.Visibility = Visibility.Collapsed;
            this.Help.Visibility = Visibility.Collapsed;
            this.Cancel.Text = Resources.ShowCategoriesDialogCancelButtonTxt;

            // Resolved by the full type name of ITreeDataTableLibVocabTestResult as its
            // registration name.
            this.view = this.container.Resolve<ITreeDataTableTestView>(typeof(ITreeDataTableLibVocabTestResult).ToString());
            this.Content = this.view;

            this.Height = 350;
            this.Width = 600;
        }

        #endregion Constructors

        public override bool Show()
        {
            this.isOpen = base.Show();

            // The double cast through object throws if the first registered command is not an
            // AgentCommand2. Indexing an empty list throws as well.
            AgentCommand2 cmd = (AgentCommand2)(object)(this.cmdDefintion.ShowCategories as CompositeCommand).RegisteredCommands[0];
            cmd.IsEnabled = false;

            return this.isOpen;
        }

        #region Protected methods (2)

        protected override void ExecuteCancel()
        {
            // isOpen is cleared before the "Close" notice, so handlers reading IsOpen already see
            // false. Dispose follows the same order.
            this.isOpen = false;
            this.FirePropertyChanged("Close");
            base.ExecuteCancel();
        }

        protected override void Dispose()
        {
            this.isOpen = false;
            this.FirePropertyChanged("Close");
            base.Dispose();
        }

        #endregion Protected methods

        private IUnityContainer container;
        private ITreeDataTableTestView view;

        private FendeVel.Unity.CustomizeEditors.Commands.IDefinitionCommands cmdDefintion;

        private bool isOpen;
    }
}
