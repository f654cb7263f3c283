/*
 * Runs a "Save As" dialog: the constructor stores the container, locale service and view, builds
 * the BrowseLocale command, and then hands the presenter itself to the view as its Model. The
 * dialog is 600 by 250 with Help hidden. Name and Locale raise PropertyChanged on every set, so a
 * bound view follows them. IsLocaleEditable and LocaleISOName raise no notice. Assigning
 * QKBEditorEntity swaps in a fresh settings model and clears Locale.
 */
using System.ComponentModel;
using System.Windows;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.KnowledgeBrowser;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.QKBEntitySaveAsDialogView
{
    public class QKBEntitySaveAsDialogPresenter : AbstractDialogPresenter, INotifyPropertyChanged
    {
        public QKBEntitySaveAsDialogPresenter(IUnityContainer container,
            IQKBLocaleService svcLocale,
            IQKBEntitySaveAsDialogView view,
            ICommands commands)
            : base(container)
        {
            this.container = container;
            this.svcLocale = svcLocale;
            this.view = view;
            this.InitCommands(commands);
            // Runs after InitCommands because BrowseLocale raises no change notice, so the command
            // must exist before the view starts reading bindings from the presenter.
            this.view.Model = this;
            this.Width = 600;
            this.Height = 250;
            this.Content = this.view;
            this.Title = "Save As";
            this.Help.Visibility = Visibility.Collapsed;
        }

        #region Public properties (6)


        public VisualCommand BrowseLocale { get; private set; }

        /// <summary>
        /// IsLocaleEditable and LocaleISOName are plain auto-properties, so a bound view sees only
        /// values set before it reads them.
        /// </summary>
        public bool IsLocaleEditable { get; set; }

        /// <summary>
        /// Write-only. Setting it resolves a new QKBEntitySettingsPM from the container into pm and
        /// resets Locale to null, which also raises a Locale change. The assigned entity itself is
        /// not stored.
        /// </summary>
        public IQKBEditorEntity QKBEditorEntity
        {
            set
            {
                this.pm = this.container.Resolve<QKBEntitySettingsPM>();
                this.Locale = null;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.FirePropertyChanged("Name");
            }
        }

        public IQKBLocale Locale
        {
            get
            {
                return this.locale;
            }
            set
            {
                this.locale = value;
                this.FirePropertyChanged("Locale");
            }
        }


        public string LocaleISOName
        {
            get;
            set;
        }

        #endregion

        #region Event handlers and related methods (2)

        private void InitCommands(ICommands commands)
        {
            this.BrowseLocale = new VisualCommand(ExecuteBrowseLocale, " … ", null, "Browse");
            // Enabled straight after construction, so the browse button is usable as soon as the
            // dialog shows.
            this.BrowseLocale.IsEnabled = true;
        }

        private void ExecuteBrowseLocale()
        {

        }
        #endregion Event handlers and related methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. Name and Locale call it on every
        /// assignment, even when the value has not changed.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }


        #endregion
        private IUnityContainer container;
        private IQKBLocaleService svcLocale;
        private IQKBEntitySaveAsDialogView view;
        private QKBEntitySettingsPM pm;
        private string name;
        private IQKBLocale locale;
    }
}
