/*
 * Wires the knowledge-base list view to its presentation model and to application-wide services.
 * The constructor binds the view and its menu, routes the view's default action to FindInTree,
 * registers a Refresh agent command and a removal key binding, and fills the list once. View
 * activation sets IsActive on both the Refresh agent and the list commands. The presenter also
 * supplies header text and icon, and Dispose undoes the registration, disposes the model and saves
 * the grid layout.
 */
using System;
using System.Reflection;
using System.Windows;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBListView
{
    public class QualityKnowledgeBasesListPresenter : IViewPresenter, IHeader, IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        QualityKnowledgeBasesListView view;

        private IUnityContainer container;

        private Microsoft.Practices.Composite.Regions.IRegionManager regionMgr;

        private Microsoft.Practices.Composite.Events.IEventAggregator aggregator;

        private ICommands commands;

        private IIconService iconSvc;
        private IMessageBoxService msgSvc;

        private QKBListViewPM pm;
        private AgentCommand2 cmdRefresh;

        public QualityKnowledgeBasesListPresenter(QualityKnowledgeBasesListView view,
            IUnityContainer container,
            Microsoft.Practices.Composite.Events.IEventAggregator aggregator,
            ICommands commands,
            IIconService iconSvc,
            IMessageBoxService msgSvc,
            Microsoft.Practices.Composite.Regions.IRegionManager regionMgr,
            QKBListViewPM pm)
        {
            this.view = view;

            this.container = container;
            this.aggregator = aggregator;

            this.commands = commands;

            this.iconSvc = iconSvc;
            this.msgSvc = msgSvc;

            this.regionMgr = regionMgr;

            this.pm = pm;
            this.view.Model = this.pm;
            // The menu binds to the command set, while the rest of the view binds to the model.
            this.view.Commands = this.pm.Commands;

            this.view.DefaultAction += OnDefaultAction;

            // Activation changes arrive through ActivationManager rather than a view event; see
            // HandleActivationChanged.
            ActivationManager.SetActivationChangedListener(this.view, HandleActivationChanged);

            this.cmdRefresh = new AgentCommand2(HandleRefresh, true);
            // Registering with the shared Refresh composite makes a global refresh reach
            // HandleRefresh; Dispose unregisters it.
            this.commands.Refresh.RegisterCommand(cmdRefresh);

            // Attaches the removal command's key binding to this view through the shared command
            // service.
            this.commands.AddKeyBinding(this.view, this.pm.Commands.RemoveQualityKnowledgeBase);

            // Fills the list once. Afterwards it changes only through aggregator events and the
            // Refresh command.
            this.pm.Refresh();
        }

        /// <summary>
        /// Raised by the view on a left double-click with exactly one selected row. The item in the
        /// args is not used; FindInTree is checked and executed with a null parameter, and nothing
        /// happens if it cannot execute.
        /// </summary>
        private void OnDefaultAction(object source, DefaultActionEventArgs e)
        {
            if (this.pm.Commands.FindInTree.CanExecute(null))
            {
                this.pm.Commands.FindInTree.Execute(null);
            }
        }

        private void HandleRefresh()
        {
            this.pm.Refresh();
        }

        private void HandleActivationChanged(object source, ActivationChangedEventArgs e)
        {
            // Refresh search and commands based on activation
            cmdRefresh.IsActive = e.IsActive;
            this.pm.Commands.IsActive = e.IsActive;
        }

        #region IViewPresenter Members

        public object View
        {
            get { return view; }
        }

        #endregion

        #region IHeader Members

        public string ShortName
        {
            // ShortName and LongName return the same resource text.
            get { return Resources.QualityKnowledgeBasesItemPMName; }
        }

        public string LongName
        {
            get { return Resources.QualityKnowledgeBasesItemPMName; }
        }

        public System.Windows.Media.ImageSource SmallIcon
        {
            // No small icon is provided, only the large navigation icon below.
            get { return null; }
        }

        public System.Windows.Media.ImageSource LargeIcon
        {
            get
            {
                return this.iconSvc.GetIcon("Navigation/QkbAll24.png");
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Refresh is unregistered first so a global refresh cannot reach a disposed model. Then
        /// the model is disposed (unsubscribing its events and disposing the commands), the binding
        /// is cleared and the column layout is saved.
        /// </summary>
        public void Dispose()
        {
            this.commands.Refresh.UnregisterCommand(cmdRefresh);

            this.pm.Dispose();
            this.view.Model = null;
            view.SaveLayout();
        }

        #endregion
    }
}
