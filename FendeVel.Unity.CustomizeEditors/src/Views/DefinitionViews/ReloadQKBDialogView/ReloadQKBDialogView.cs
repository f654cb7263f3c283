/*
 * Yes/No dialog that warns before a QKB reload, with a command that opens a separate window
 * listing the definitions that use the vault file entity. The usage presenter is created once and
 * reused while its window stays open. Once that window closes, its handlers are removed and the
 * next request builds a new presenter. VaultFileEntity must be set before that command runs,
 * because its type and name fill the subtitle.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Visuals.KeyDefinition;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using FendeVel.Framework.Views.Dialog;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ReloadQKBDialogView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    #region ReloadQKBDialogPresenter

    public class ReloadQKBDialogPresenter : AbstractDialogPresenter
    {
        #region Fields
        private IUnityContainer container;
        private IReloadQKBDialogView view;
        private bool isNoLongerWarn;
        private UsageDialogPresenter usagePresenter;
        /// <summary>
        /// Becomes true after the usage window closes, which tells ExecuteShowUsage to resolve a
        /// fresh presenter instead of showing the closed one again.
        /// </summary>
        private bool isClosed = false;
        #endregion

        #region Commands        
        public VisualCommand ShowUsage { get; private set; }
        #endregion

        #region Properties
        public string Text { get; set; }
        public IQKBVaultFileEntity VaultFileEntity { get; set; }

        public ImageSource Icon { get; private set; }
        #endregion

        public ReloadQKBDialogPresenter(IUnityContainer container, IReloadQKBDialogView view)
            : base(container)
        {
            this.container = container;

            Icon = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            Help.Visibility = System.Windows.Visibility.Collapsed;
            Title = "Reload QKB";
            isNoLongerWarn = !Settings.Default.WarnReloadQKB;
            
            this.view = view;
            this.view.Model = this;
            Content = this.view;
            OK.Text = "Yes";
            Cancel.Text = "No";

            ShowUsage = new VisualCommand(ExecuteShowUsage, Resources.CommandNewTestValue, null, Resources.CommandNewTestValueTip);
        }

        private void ExecuteShowUsage()
        {
            using (new WorkingInBackgroundCursor())
            {
                // Builds a new presenter on first use or after the previous window closed.
                // Otherwise the existing window is only shown and brought to the front.
                if (usagePresenter == null || isClosed)
                {
                    usagePresenter = container.Resolve<UsageDialogPresenter>();
                    usagePresenter.GetWindow().Loaded += OnUsageWindowLoaded;
                    usagePresenter.GetWindow().Closed += OnUsageWindowClosed;
                    usagePresenter.Title = "Affected Definitions";
                    usagePresenter.SubTitle = string.Format("The following definitions use the {0} '{1}'"
                            , this.VaultFileEntity.Type.ToLower()
                            , this.VaultFileEntity.Name);
                    usagePresenter.QKBEntity = this.VaultFileEntity;
                }

                usagePresenter.Show();
                usagePresenter.GetWindow().Activate();
                // Reset after showing, so later calls reuse this window until it closes again.
                isClosed = false;
            }
        }

        void OnUsageWindowClosed(object sender, System.EventArgs e)
        {
            isClosed = true;
            // The handlers are detached so the dropped presenter's window no longer calls into
            // this dialog.
            usagePresenter.GetWindow().Loaded -= OnUsageWindowLoaded;
            usagePresenter.GetWindow().Closed -= OnUsageWindowClosed;
        }

        void OnUsageWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Places the usage window above this dialog with a 20-unit gap. For example, a dialog
            // Top of 300 and a usage height of 200 give 80. A dialog Top of 100 gives -120, which
            // is clamped to 0 below.
            usagePresenter.GetWindow().Top = this.AsWindow().Top - usagePresenter.GetWindow().ActualHeight - 20;
            if (usagePresenter.GetWindow().Top < 0)
            {
                usagePresenter.GetWindow().Top = 0;
            }
        }
    }
    #endregion

    /// <summary>
    /// Interaction logic for ReloadQKBDialogView.xaml
    /// </summary>
    public partial class ReloadQKBDialogView : UserControl, IReloadQKBDialogView
    {
        public ReloadQKBDialogView()
        {
            InitializeComponent();
        }

        #region IReloadQKBView Members

        public object Model
        {
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
