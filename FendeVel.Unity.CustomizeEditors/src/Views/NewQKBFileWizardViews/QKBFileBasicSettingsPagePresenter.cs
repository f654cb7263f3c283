using System;
using System.Text;
using FendeVel.Framework.Views.AbstractWizard;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.ProgressLog;
using QKBSelectionView;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.BlueFusionPP;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Presenter for QKB name, description filling page.
    /// </summary>
    public class QKBFileBasicSettingsPagePresenter : AbstractWizardPagePresenter
    {
        /// <summary>
        /// Default name
        /// </summary>
        public string DefaultName
        {
            set
            {
                mModel.InitialName = value;
            }
        }

        /// <summary>
        /// Type name of file
        /// </summary>
        public string TypeName
        {
            set
            {
                mModel.TypeName = value;
            }
        }

        /// <summary>
        /// Name of file.
        /// </summary>
        public string Name
        {
            get
            {
                return mModel.Name;
            }
        }

        /// <summary>
        /// Description of file
        /// </summary>
        public string Description
        {
            get
            {
                return mModel.Description;
            }
        }

        /// <summary>
        /// QKB file type
        /// </summary>
        public string QKBFileType { get; set; }

        /// <summary>
        /// Initializes a new instance of QKBFileBasicSettingsPagePresenter.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <param name="locale">Locale entity.</param>
        /// <param name="svcLocale">Locale service.</param>
        /// <param name="logView">The log presenter.</param>
        /// <param name="view">The page view.</param>
        /// <param name="pm">Model of the page.</param>
        public QKBFileBasicSettingsPagePresenter(IUnityContainer container, IQKBLocale locale, IQKBLocaleService svcLocale, IProgressLogPresenter logView, QKBFileBasicSettingsPageView view, QKBFileBasicSettingsPM pm)
        {
            mContainer = container;
            mLogView = logView;
            mLocale = locale;
            mSvcLocale = svcLocale;
            mModel = pm;
            view.DataContext = mModel;

            this.Title = "Basic Properties";
            this.View = view;
        }

        /// <summary>
        /// Handles the NextFrom event.
        /// </summary>
        /// <returns>True to allow navigation</returns>
        public override bool OnNextFrom()
        {
            // Only an OK result lets the wizard go on; any other result shows a warning and keeps
            // the user on this page.
            CheckNameResult result = mSvcLocale.CheckFileName(this.mLocale, this.mModel.Name, this.QKBFileType);
            if (CheckNameResult.OK == result) 
                return base.OnNextFrom();
            else if (CheckNameResult.Duplicate == result)
            {
                // For a duplicate, the message names the locale that already holds the name.
                string locale = mSvcLocale.GetLocaleDescriptionFor(this.mModel.Name, QKBFileType);
                mContainer.Resolve<IMessageBoxService>().Show(new CheckNameResultToMessageConverter().Convert(result, null, new NameCheckDuplicateInfo() { FileName = this.mModel.Name, Locale = locale }, null).ToString(),
                    new CheckNameResultToLabelConverter().Convert(result, null, null, null).ToString(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            else 
            {
                // Other failures report the file type and the rejected name.
                mContainer.Resolve<IMessageBoxService>().Show(new CheckNameResultToMessageConverter().Convert(result, null, new NameCheckInfo() { EntityType = this.QKBFileType, EntityName = this.mModel.Name }, null).ToString(),
                    new CheckNameResultToLabelConverter().Convert(result, null, null, null).ToString(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            
        }
        #region Fields

        /// <summary>
        /// The unity container
        /// </summary>
        private IUnityContainer mContainer;

        /// <summary>
        /// The log presenter
        /// </summary>
        private IProgressLogPresenter mLogView;

        /// <summary>
        /// Model of basic property page
        /// </summary>
        private QKBFileBasicSettingsPM mModel;

        /// <summary>
        /// Locale entity.
        /// </summary>
        private IQKBLocale mLocale;

        /// <summary>
        /// Locale service.
        /// </summary>
        private IQKBLocaleService mSvcLocale;

        #endregion
    }
}
