/*
 * Yes/No confirmation dialog with an exclamation icon, whose ShowUsage command opens a usage
 * dialog for QKBEntity. The usage dialog is registered with the dialog manager under a key built
 * from this presenter's hash code and the entity's ID and Name. A second command therefore
 * activates the existing window instead of creating another. When loaded, the usage window is
 * placed above this dialog. When it closes, this presenter's handlers are detached from it.
 */
using FendeVel.QKBDIME;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Utilities;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.DataModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using Microsoft.Practices.Unity;
using System;
using System.Threading;
using System.Windows;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog
{
    /// <summary>PM of affected definitions dialog.</summary>
    public class AffectedDefinitionsDialogPresenter : AbstractDialogPresenter, IAffectedDefinitionsDialogPresenter
    {
        #region Fields

        /// <summary>Unity container.</summary>
        private IUnityContainer container;

        /// <summary>Dialog Manager</summary>
        private IDialogManager dialogManager;

        /// <summary>Dialog view.</summary>
        private IAfffectedDefinitionsDialogView view;

        /// <summary>The dialog that shows usages.</summary>
        private UsageDialogPresenter usagePresenter;

        /// <summary>
        /// Dispatcher of the thread that constructed this presenter. It is used to queue the usage
        /// dialog's Show.
        /// </summary>
        private System.Windows.Threading.Dispatcher uiDispatcher;
        #endregion

        #region Constructor & Destructor

        public AffectedDefinitionsDialogPresenter(IUnityContainer container,
                                                  IIconService iconService,
                                                  IDialogManager dialogManager,
                                                  IAfffectedDefinitionsDialogView view)
            : base(container)
        {
            this.container = container;
            this.dialogManager = dialogManager;
            // CurrentDispatcher belongs to the calling thread, so the queued Show runs on
            // whichever thread built this presenter.
            uiDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            this.Icon = iconService.GetSystemImage(MessageBoxImage.Exclamation);
            this.Help.Visibility = Visibility.Collapsed;

            this.view = view;
            // The view turns Model into its DataContext, binding it to this presenter.
            this.view.Model = this;
            this.Content = this.view;
            // OK and Cancel are relabelled as Yes and No, making the dialog a yes/no question.
            OK.Text = Properties.Resources.DialogYesButtonText;
            Cancel.Text = Properties.Resources.DialogNoButtonText;

            ShowUsage = new VisualCommand(ExecuteShowUsage, Properties.Resources.AffectedDefinitionsDialogShowUsageCommandText, null, Resources.AffectedDefinitionsDialogShowUsageCommandTooltip);
            ShowUsage.IsEnabled = true;
        }

        /// <summary>Execute command to show list of usages.</summary>
        private void ExecuteShowUsage()
        {
            // The key is the int hash code concatenated with the entity's ID and Name strings, so
            // QKBEntity must be set before the command runs.
            IManagableDialogPresenter showUsageWindow = dialogManager.Resovle(GetHashCode() + QKBEntity.ID + QKBEntity.Name);
            if (showUsageWindow != null)
            {
                showUsageWindow.Activate();
            }
            else
            {
                // A new usage presenter is resolved only when none is registered under the key.
                // The usagePresenter field then refers to the most recent one, and both window
                // handlers act on it.
                usagePresenter = container.Resolve<UsageDialogPresenter>();
                usagePresenter.Title = Properties.Resources.AffectedDefinitionsDialogTitle;
                usagePresenter.SubTitle = this.DialogText;
                usagePresenter.QKBEntity = this.QKBEntity;
                usagePresenter.Filter = Filter;
                usagePresenter.Owner = this.AsWindow();

                // Handlers are attached before the window is shown so that Loaded can position it.
                usagePresenter.GetWindow().Loaded += OnUsageWindowLoaded;
                usagePresenter.GetWindow().Closed += OnUsageWindowClosed;

                // Registered under the same key that the lookup above uses.
                dialogManager.Register(GetHashCode() + QKBEntity.ID + QKBEntity.Name, usagePresenter);
                // Show is queued on the dispatcher at Loaded priority instead of being called
                // directly, so it runs after the current command handler returns.
                uiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (ThreadStart)(() => usagePresenter.Show()));
            }
        }

        private void OnUsageWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Places the usage window's bottom 20 units above this dialog's top. A dialog top of
            // 500 and a usage height of 300 give 180, while a dialog top of 200 gives -120, which
            // is clamped to 0.
            usagePresenter.GetWindow().Top = this.AsWindow().Top - usagePresenter.GetWindow().ActualHeight - 20;
            if (usagePresenter.GetWindow().Top < 0)
                usagePresenter.GetWindow().Top = 0;
        }


        private void OnUsageWindowClosed(object sender, EventArgs e)
        {
            // Detaching both handlers stops the closed window from calling back into this
            // presenter.
            usagePresenter.GetWindow().Loaded -= OnUsageWindowLoaded;
            usagePresenter.GetWindow().Closed -= OnUsageWindowClosed;
        }
        #endregion

        #region Public Properties
        /// <summary>Dialog Text.</summary>
        public string Text { get; set; }

        /// <summary>Dialog Icon.</summary>
        public System.Windows.Media.ImageSource Icon { get; set; }

        /// <summary>Command to show usage list.</summary>
        public VisualCommand ShowUsage { get; private set; }

        /// <summary>The QKBEntity that the usages refer to. </summary>
        public IEntity QKBEntity { get; set; }

        /// <summary>Dialog Text.</summary>
        public string DialogText { get; set; }

        /// <summary>The filter delegate.</summary>
        public UsageView.FilterDelegate Filter
        {
            // The getter is protected, and ExecuteShowUsage passes the value on to the usage
            // dialog.
            protected get;

            set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Breaks the view's binding and drops the content before the base class disposes.
        /// </summary>
        protected override void Dispose()
        {
            Filter = null;

            if (view != null)
            {
                view.Model = null;
            }
            Content = null;

            view = null;
            base.Dispose();
        }
        #endregion
    }
}
