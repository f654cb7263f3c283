/*
 * Presents the second import wizard page, which lists the definitions in the chosen package and
 * collects the replace, force and simulate options. On entry, OnNextTo takes the project that the
 * wizard built from the package, shows its description and hands it to the list presentation model
 * to load. Leaving by Back cancels that load and releases the wizard's import parameters. Finish
 * writes the three options into the project. A find pane is built over the view's data grid, and
 * the view's find toggle is unchecked whenever that pane reports that it closed.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    using System;
    using System.ComponentModel;
    using System.Windows.Input;
    using Microsoft.Practices.Composite.Events;
    using Framework.Views.AbstractWizard;
    using Unity.Common.Commands;
    using Unity.Common.Services;
    using Unity.Common.View;
    using Common.Views;
    using Converters;
    using Events;
    using Microsoft.Practices.Unity;
    using Services;
    using Services.Metadata;
    using Framework.Views.Help;
    using Unity.Common.Views.FindPane2012;
    using Utility;

    /// <summary>
    /// Acts as the view's model and as its command source, so the view binds to Description, the
    /// option flags, DefList and Find through this object.
    /// </summary>
    public class ImportDefinitionsPagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged, FileDetailsView.IQKBFileDetailsPresenter
    {
        #region - Type Converters -

        DefTypeToQKBDIMETypeConverters _typeConverter = new DefTypeToQKBDIMETypeConverters();

        #endregion

        #region - Aggregator -

        IEventAggregator _aggregator;

        #endregion

        #region - Services -

        IIconService _svcIcons;

        #endregion

        #region - Presenters -

        /// <summary>
        /// Loads and holds the definitions that the grid shows. It is resolved from the container,
        /// and its Project is set on each entry to the page.
        /// </summary>
        PresentationModels.ImportDefinitionsListPM _listPM;
        ICommands _commands;

        #endregion

        #region - Views -

        ImportDefinitionsPageView _view;

        #endregion

        #region - Wizards -

        /// <summary>
        /// Shared wizard state. Project and the import parameters are written by the package page
        /// and read or released here.
        /// </summary>
        IQKBImportProjectParams _wizard;

        #endregion

        #region - Message Box Dialogs -

        IMessageBoxService _msgSvc;

        #endregion

        #region - DI -

        IUnityContainer _container;

        #endregion

        #region - FindPane -

        IFindPanePresenter _findPresenter;

        public VisualCommand Find { get; private set; }


        #endregion

        /// <summary>
        /// Initializes a new instance of the ImportDefinitionsPagePresenter type.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="wizard"></param>
        /// <param name="msgSvc"></param>
        /// <param name="container"></param>
        /// <param name="commands"></param>
        /// <param name="aggregator"></param>
        /// <param name="svcIcons"></param>
        public ImportDefinitionsPagePresenter(ImportDefinitionsPageView view, IQKBImportProjectParams wizard, IMessageBoxService msgSvc, IUnityContainer container, ICommands commands, IEventAggregator aggregator, IIconService svcIcons)
        {
            // View feeds the wizard base class, and _view keeps the concrete type for the region
            // setters used below.
            View = _view = view;
            view.Model = this;
            _wizard = wizard;
            _msgSvc = msgSvc;
            _container = container;
            _aggregator = aggregator;
            _svcIcons = svcIcons;
            _commands = commands;

            this.Title = Properties.Resources.ImportDefinitionsWizardPage2Title;

            Find = new VisualCommand(ExecuteFind, Properties.Resources.CommandShowFindPaneText, _commands.Find.Icon, Properties.Resources.CommandShowFindPaneToolTip, new KeyGesture(Key.F, ModifierKeys.Control));
            Find.IsEnabled = true;

            Find.IsChecked = false;

            // The resolved progress indicator spins without end, shows details, hides its cancel
            // button and is placed in the view's progress region.
            FendeVel.Unity.Common.Views.ProgressIndicatorView.IProgressIndicatorPresenter arguments = _container.Resolve<FendeVel.Unity.Common.Views.ProgressIndicatorView.IProgressIndicatorPresenter>();

            arguments.IsIndeterminate = true;
            arguments.DetailsVisible = true;
            arguments.CancelButtonVisibility = System.Windows.Visibility.Hidden;
            arguments.Title = Properties.Resources.Loading;
            _view.ProgressBarView = arguments.View;

            // Builds the find pane over the view's grid, so its searches run against the
            // definition list that the grid shows.
            _findPresenter = _container.Resolve<FendeVel.Unity.Common.Views.FindPane2012.IFindViewsManager>().BuildForDataGrid(_view.Grid);

            // The pane raises PropertyChanged with "Close" when it closes; CloseFind uses that to
            // reset the toggle button.
            _findPresenter.PropertyChanged += CloseFind;

            _view.FindPane = _findPresenter.View;

            Find = new VisualCommand(ExecuteFind, "Show Find Pane", commands.Find.Icon, "Show Find Pane");
            Find.IsEnabled = true;

            _listPM = _container.Resolve<FendeVel.Unity.QualityKnowledgeBases.PresentationModels.ImportDefinitionsListPM>();

            // Model sets the view's DataContext, and Commands sets only the find button's
            // DataContext, so the button binds to Find on this presenter.
            _view.Model = this;
            _view.Commands = this;
        }

        #region - Property Change Handling -

        public event PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region - Properties -

        string _description = "";
        /// <summary>
        /// Reads "(None)" while the stored text is empty, so the page never shows a blank
        /// description. A null assignment would make the getter throw on Length.
        /// </summary>
        public string Description
        {
            get
            {
                if (_description.Length == 0)
                    return "(None)";
                else
                    return _description;
            }
            set
            {
                _description = value;
                FirePropertyChanged("Description");
            }
        }

        bool isReplace;
        public bool IsReplace
        {
            get
            {
                return isReplace;
            }
            set
            {
                // Equal values return early, so bindings that write the same value back raise no
                // extra notifications.
                if (isReplace == value)
                    return;
                isReplace = value;
                FirePropertyChanged("IsReplace");
            }
        }

        bool isForce;
        public bool IsForce
        {
            get
            {
                return isForce;
            }
            set
            {
                if (isForce == value)
                    return;
                isForce = value;
                FirePropertyChanged("IsForce");
            }
        }

        bool isSimulate;
        public bool IsSimulate
        {
            get
            {
                return isSimulate;
            }
            set
            {
                if (isSimulate == value)
                    return;
                isSimulate = value;
                FirePropertyChanged("IsSimulate");
            }
        }

        public FendeVel.Unity.QualityKnowledgeBases.PresentationModels.ImportDefinitionsListPM DefList
        {
            get
            {
                return _listPM;
            }
        }
        #endregion

        #region - FindPanel - 

        /// <summary>
        /// Runs after the toggle flips. Focus moves to the search input only when the pane has just
        /// been turned on.
        /// </summary>
        void ExecuteFind()
        {
            if (Find.IsChecked)
            {
                _findPresenter.FocusToInput();
            }
        }

        /// <summary>
        /// Only the "Close" notification matters here. Unchecking the view's toggle keeps it in
        /// step with a pane that was closed from inside.
        /// </summary>
        void CloseFind(object source, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Close")
            {
                _view.findBtn.IsChecked = false;
            }
        }

        #endregion

        #region - IDetailsViewPresenter Members -

        public System.Windows.Media.ImageSource Icon { get; private set; }
        public string Type { get; private set; }
        #endregion

        #region -IQKBFileDetailsPresenter Members-
        //Not implemented for this type of presenter.
        public FendeVel.Unity.QualityKnowledgeBases.Objects.IQKBLocale QKBLocale { set => throw new NotSupportedException(); }
        #endregion

        #region - AbstractWizardPagePresenter -
        /// <summary>
        /// Runs on each arrival at this page. The project must already exist because Description()
        /// is called on it, and Refresh reloads the list for that project.
        /// </summary>
        public override void OnNextTo()
        {
            Description = _wizard.Project.Description();
            _listPM.Project = _wizard.Project;
            _listPM.Refresh();

            base.OnNextTo();
        }

        /// <summary>
        /// Cancels any list load that is still running before the import parameters are released,
        /// so nothing keeps reading a project that the package page will rebuild.
        /// </summary>
        public override bool OnBackFrom()
        {
            _listPM.Cancel();
            _wizard.ReleaseImportParams();
            return base.OnBackFrom();
        }

        /// <summary>
        /// Copies the three option flags into the project. Returning true means finishing is never
        /// blocked here.
        /// </summary>
        public override bool OnFinish()
        {
            _wizard.Project.SetOptions(IsReplace, IsForce, IsSimulate);
            return true;
        }

        /// <summary>
        /// Next is off and Finish is on, so the wizard moves on from this page only through Finish.
        /// </summary>
        public override bool CanFinish => true;
        public override bool CanNext => false;

        public override void OnHelp()
        {
            var h = _container.Resolve<IHelpPresenter>();
            h.Book = HelpBooks.user;
            h.File = "DMCust_QKB_Import2.html";
            h.Show();
        }

        #endregion

        #region - Cleanup -
        /// <summary>
        /// Cancels the list load first, then clears every view region and binding before dropping
        /// the view. The handler on the find presenter is removed before that presenter is
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            _listPM.Cancel();

            if (_view != null)
            {
                _view.ProgressBarView = null;
                _view.FindPane = null;
                _view.Commands = null;
                _view.Model = null;
                _view = null;
            }
            if (_findPresenter != null)
            {
                _findPresenter.PropertyChanged -= CloseFind;
                _findPresenter.Dispose();
            }

            base.Dispose();
        }

        #endregion
    }
}
