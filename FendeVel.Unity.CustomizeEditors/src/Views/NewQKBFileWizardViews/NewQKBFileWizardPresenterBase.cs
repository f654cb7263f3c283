using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.ProgressLog;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Framework.Views.AbstractWizard;
using Microsoft.Practices.Unity;
using QKBSelectionView;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System;
using System.Windows;
using System.Security.AccessControl;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.BlueFusionPP;
using System.Text.RegularExpressions;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Wizard for inputing basic properties of new QKB file.
    /// </summary>
    public class NewQKBFileWizardPresenterBase : AbstractWizardPresenter, INewQKBFileWizardPresenter
    {
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the NewQKBFileWizardPresenterBase class.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <param name="fileType">The QKB file type.</param>
        public NewQKBFileWizardPresenterBase(IUnityContainer container, string fileType)
            : base(container)
        {
            mContainer = container;
            mFileType = fileType;
            // Locale and locale service are resolved from the container; the basic settings page
            // later uses the locale it is given to check names.
            locale = mContainer.Resolve<IQKBLocale>();
            svcLocale = mContainer.Resolve<IQKBLocaleService>();
            Height = 400;
            Width = 500;
            Help.Visibility = Visibility.Collapsed;

            mBasicSettingsPst = mContainer.Resolve<QKBFileBasicSettingsPagePresenter>();
            // The page needs the file type to check for name clashes when the user presses Next.
            mBasicSettingsPst.QKBFileType = fileType;
            mLocaleSelectionPst = mContainer.Resolve<QKBLocaleSelectionPagePresenter>();
            // Only the locale page's CanFinish changes re-evaluate the wizard's buttons; Dispose
            // detaches this handler.
            mLocaleSelectionPst.PropertyChanged += new PropertyChangedEventHandler(HandleLocaleSelectionPropertyChanged);

            // Pages must exist before updateWizard runs, and overrides of PopulatePages run before
            // a subclass constructor finishes.
            this.Pages = PopulatePages();
            updateWizard();
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the PropertyChanged event of locale selection page.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void HandleLocaleSelectionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CanFinish")
            {
                updateWizard();
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// The default name is set to new dictionary name.
        /// </summary>
        public string DefaultName
        {
            set
            {
                // The page exists from construction onward, so this check only matters if the
                // setter is called early from a subclass.
                if (null != mBasicSettingsPst)
                {
                    mBasicSettingsPst.DefaultName = value;
                }
            }
        }

        /// <summary>
        /// Get new created QKB file entity.
        /// </summary>
        public IQKBFileEntity FileEntity { get; private set; }

        /// <summary>
        /// Set type name of new QKB file
        /// </summary>
        protected string TypeName
        {
            set
            {
                mBasicSettingsPst.TypeName = value;
                mLocaleSelectionPst.TypeName = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Get new QKB wizard pages
        /// </summary>
        protected virtual IList<IWizardPagePresenter> PopulatePages()
        {
            return new List<IWizardPagePresenter>
            {
                mBasicSettingsPst,
                mLocaleSelectionPst
            };
        }

        /// <summary>
        /// Populates the file entity, including all locales.
        /// </summary>
        protected virtual IQKBFileEntity PopulateFile()
        {
            // Newline runs in the description collapse to one space, e.g. "a\r\n\r\nb" becomes "a
            // b". The pattern is a character class, so a lone \r or \n matches too. A null
            // description is stored as empty.
            return svcLocale.AddQKBFile(mLocaleSelectionPst.Locale, mFileType, mBasicSettingsPst.Name,
                mBasicSettingsPst.Description == null ? string.Empty : Regex.Replace(mBasicSettingsPst.Description, string.Format("[{0}]+", System.Environment.NewLine), " "));
        }

        /// <summary>
        /// Handles the FinishNow event.
        /// </summary>
        public override void OnFinish()
        {
            // The base finish runs before the file is created; FileEntity stays null if
            // PopulateFile throws.
            base.OnFinish();

            using (new WaitCursor())
            {
                FileEntity = PopulateFile();
            }
        }

        /// <summary>
        /// Clean up resource
        /// </summary>
        public override void Dispose()
        {
            if (null != mLocaleSelectionPst)
                mLocaleSelectionPst.PropertyChanged -= new PropertyChangedEventHandler(HandleLocaleSelectionPropertyChanged);

            base.Dispose();
        }

        /// <summary>
        /// The unity container.
        /// </summary>
        private IUnityContainer mContainer;
        /// <summary>
        /// Basic settings pages presenter.
        /// </summary>
        private QKBFileBasicSettingsPagePresenter mBasicSettingsPst;
        /// <summary>
        /// Locale setting pages presneter.
        /// </summary>
        private QKBLocaleSelectionPagePresenter mLocaleSelectionPst;
        /// <summary>
        /// Locale entity.
        /// </summary>
        protected IQKBLocale locale;

        /// <summary>
        /// Locale service.
        /// </summary>
        protected IQKBLocaleService svcLocale;

        /// <summary>
        /// QKB file type.
        /// </summary>
        private string mFileType;
        #endregion
    }
}
