using System.Windows;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Views.ProgressLog;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Presenter of QKB file locale selection page.
    /// </summary>
    public class QKBLocaleSelectionPagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Set type of QKB file.
        /// </summary>
        public string TypeName
        {
            set
            {
                this.mModel.TypeName = value;
            }
        }

        /// <summary>
        /// Get locales selected.
        /// </summary>
        public IQKBLocale Locale
        {
            get
            {
                return this.mModel.Locale;
            }
        }

        /// <summary>
        /// Initializes a new instance of QKBLocaleSelectionPagePresenter.
        /// </summary>
        /// <param name="container">The Unity container.</param>
        /// <param name="logView">Log view.</param>
        /// <param name="view">The page view.</param>
        /// <param name="pm">Model of the page.</param>
        public QKBLocaleSelectionPagePresenter(IUnityContainer container, IProgressLogPresenter logView, QKBLocaleSelectionView view, 
            QKBLocaleSelectionPM pm)
        {
            this.mContainer = container;
            this.mLogView = logView;
            this.mModel = pm;
            this.mModel.PropertyChanged += HandlePMPropertyChanged;
            // The initial state comes from the model, so Finish matches any locales already
            // checked.
            this.mCanFinish = this.mModel.IsAnyChecked;
            view.DataContext = mModel;

            this.Title = "Languages and Locales";
            this.View = view;
        }

        /// <summary>
        /// Handle menmber property change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HandlePMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsAnyChecked changes are forwarded, as CanFinish, which the wizard listens for.
            if (e.PropertyName == "IsAnyChecked")
            {
                this.mCanFinish = this.mModel.IsAnyChecked;
                this.FirePropertyChanged("CanFinish");
            }
        }

        /// <summary>
        /// Gets whether the wizard can finish.
        /// </summary>
        /// <value>The can finish.</value>
        public override bool CanFinish { get { return mCanFinish; } }
        /// <summary>
        /// Gets whether the wizard can go to the next page.
        /// </summary>
        /// <value>The can go next.</value>
        public override bool CanNext { get { return false; } }

        /// <summary>
        /// Clean up resources
        /// </summary>
        public override void Dispose()
        {
            if (null != mModel)
                mModel.PropertyChanged -= HandlePMPropertyChanged;

            base.Dispose();
        }
        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify property change
        /// </summary>
        /// <param name="propName"></param>
        protected void FirePropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// The Unity container.
        /// </summary>
        private IUnityContainer mContainer;
        /// <summary>
        /// Log view.
        /// </summary>
        private IProgressLogPresenter mLogView;
        /// <summary>
        /// Model
        /// </summary>
        private QKBLocaleSelectionPM mModel;
        /// <summary>
        /// Whether the wizard can finish.
        /// </summary>
        private bool mCanFinish;
        #endregion
    }
}
