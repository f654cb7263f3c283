/*
 * Wraps a usage presenter in a close-only dialog of 600 by 300, with export, print, refresh and
 * the action menu hidden. While the usage presenter is loading, the dialog is shown modally with
 * OK disabled, and its window refuses to close. When loading completes, it is shown again
 * non-modally with OK enabled. QKBEntity, Items, Filter and CanRefresh forward to the usage
 * presenter. Dispose disposes the usage presenter and breaks the view binding.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageView;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog
{
    /// <summary>PM of usage dialog.</summary>
    public class UsageDialogPresenter : ManagableDialogPresenter
    {
        #region Fields

        /// <summary>Unity container.</summary>
        private IUnityContainer container;

        /// <summary>Dialog view.</summary>
        private IUsageDialogView view;

        /// <summary>View for Usage.</summary>
        private IUsagePresenter usagePresenter;
        #endregion

        #region Constructor & Destructor

        public UsageDialogPresenter(IUnityContainer container,
                                            IUsageDialogView view,
                                            IUsagePresenter usagePresenter)
            : base(container)
        {
            this.container = container;
            OK.Text = "Close";
            Help.Visibility = System.Windows.Visibility.Collapsed;
            Cancel.Visibility = System.Windows.Visibility.Collapsed;
            this.usagePresenter = usagePresenter;
            // Export, print, refresh and the action menu are hidden. CanRefresh can later show
            // refresh again.
            this.usagePresenter.ExportTable.Visibility = System.Windows.Visibility.Collapsed;
            this.usagePresenter.Print.Visibility = System.Windows.Visibility.Collapsed;
            this.usagePresenter.RefreshUsage.Visibility = System.Windows.Visibility.Collapsed;
            this.usagePresenter.IsActionMenuVisible = false;
            this.usagePresenter.LoadingStart += OnUsageLoadingStart;
            this.usagePresenter.LoadingCompleted += OnUsageLoadingCompleted;
            // While IsModal is true, OnClosing cancels any attempt to close the window.
            GetWindow().Closing += OnClosing;

            // Exposes the usage presenter's view so the dialog view can bind to it.
            UsageView = this.usagePresenter.View;
            this.view = view;
            this.view.Model = this;
            this.Content = this.view;
            this.Width = 600;
            this.Height = 300;
        }

        private void OnUsageLoadingStart(object sender, EventArgs e)
        {
            // After Dispose, usagePresenter is null, so loading events that arrive late are
            // ignored.
            if (usagePresenter != null)
            {
                OK.IsEnabled = false;
                if (!IsModal)
                {
                    // Switching to modal means hiding, setting IsModal and showing again. This
                    // happens only when not already modal, so repeated loading starts don't
                    // re-show the window.
                    GetWindow().Hide();
                    IsModal = true;
                    Show();

                    // Moves the window 250 units down when the sender is an Exception and the
                    // dialog isn't titled as the affected-definitions dialog.
                    if (sender is Exception && Title != Resources.AffectedDefinitionsDialogTitle)
                    {
                        GetWindow().Top = GetWindow().Top + 250;
                    }
                }
            }
        }

        private void OnUsageLoadingCompleted(object sender, EventArgs e)
        {
            if (usagePresenter != null)
            {
                OK.IsEnabled = true;
                // Completion always hides the window and shows it again non-modally, even if it
                // was not modal.
                GetWindow().Hide();
                IsModal = false;
                Show();

                if (sender is Exception && Title != Resources.AffectedDefinitionsDialogTitle)
                {
                    GetWindow().Top = GetWindow().Top + 250;
                }
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (IsModal)
            {
                // Closing is refused while loading has the dialog in modal mode.
                e.Cancel = true;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>Area title.</summary>
        public string SubTitle { get; set; }

        /// <summary>View for Usage.</summary>
        public Object UsageView { get; private set; }

        /// <summary>The QKBEntity to which the Usages list applies.</summary>
        public IEntity QKBEntity
        {
            get
            {
                return usagePresenter.QKBEntity;
            }
            set
            {
                usagePresenter.QKBEntity = value;
            }
        }
        /// <summary>List of Usages.</summary>
        public IList<Usage> Items
        {
            // Write-only, and ignored once Dispose has cleared usagePresenter.
            set
            {
                if (usagePresenter != null)
                {
                    usagePresenter.Usages = value;
                }
            }
        }

        /// <summary>The filter delegate.</summary>
        public FilterDelegate Filter
        {
            set
            {
                if (usagePresenter != null)
                {
                    usagePresenter.Filter = value;
                }
            }
        }

        public bool CanRefresh
        {
            set
            {
                // One flag both shows and enables the refresh command, or hides and disables it.
                usagePresenter.RefreshUsage.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                usagePresenter.RefreshUsage.IsEnabled = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>The window the view is contained in.</summary>
        public System.Windows.Window GetWindow()
        {
            return this.AsWindow();
        }

        public override bool Activate()
        {
            return this.AsWindow().Activate();
        }

        /// <summary>Dispose resources.</summary>
        protected override void Dispose()
        {
            // The usage presenter is disposed first. The view binding, content and UsageView are
            // then dropped before the base class disposes.
            if (usagePresenter != null)
            {
                usagePresenter.Dispose();
                usagePresenter = null;
            }

            Filter = null;

            if (view != null)
            {
                view.Model = null;
            }
            view = null;
            Content = null;
            UsageView = null;

            base.Dispose();
        }
        #endregion
    }
}
