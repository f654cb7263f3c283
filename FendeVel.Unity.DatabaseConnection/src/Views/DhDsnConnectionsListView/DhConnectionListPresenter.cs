/*
 * Makes itself the Model of an injected sub-presenter and exposes that sub-presenter's View as its
 * own. The constructor stores the injected services, the commands (in both the Commands property
 * and a field) and the entity as SelectedItem. DisposeFromTree passes straight through to the
 * sub-presenter. The AgentCommand2 properties are plain settable slots that nothing here fills.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView
{
    using Framework.Logging;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Regions;
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Constants;
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Views.DatabaseConnection;
    using FendeVel.Unity.Common.Views.ProgressIndicatorView;

    using System.Windows;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.Common.Views;

    /// <summary>
    /// Presenter for a Library Database Connection Detail View.
    /// </summary>
    public class DhConnectionListPresenter : IDhConnectionListPresenter, IEntityDetailsPresenter, IDhConnectionListPM
    {
        IRegionManager mgrRegion;
        IUnityContainer container;
        FrameworkElement menu;
        ICommands commands;
        IIconService svcIcon;
        IEventAggregator eventAggregator;
        private IDhConnectionListSubPresenter _subPresenter;

        public IEntity SelectedItem;


        /// <summary>
        /// progress is accepted but not stored. Both Commands and the commands field receive the
        /// same injected instance.
        /// </summary>
        public DhConnectionListPresenter(IUnityContainer container
                                        , IEventAggregator eventAggregator
                                        , IDhConnectionListSubPresenter subPresenter
                                        , IRegionManager mgrRegion 
                                        , IIconService svcIcon
                                        , IEntity entity
                                        , ICommands commands
                                        , IProgressIndicatorPresenter progress)
        {


            this.Commands = commands;
            this.commands = commands;
            this.svcIcon = svcIcon;
            this.container = container;
            this.mgrRegion = mgrRegion;
            this.eventAggregator = eventAggregator;
            this.SelectedItem = entity;

            this._subPresenter = subPresenter;
            // Gives the sub-presenter a reference to this presenter as its IDhConnectionListPM.
            // This is the last step, so every field is already set when the sub-presenter receives
            // it.
            this._subPresenter.Model = this;

        }

        /// <summary>
        /// Only the sub-presenter is released. This presenter's own fields and SelectedItem keep
        /// their references.
        /// </summary>
        public void DisposeFromTree()
        {
            _subPresenter.DisposeFromTree();
        }


        #region PRIVATE METHODS

        private void ShowDhDsnConnectionDialog(string name)
        {
        }

        #endregion

        #region View

        public IDhConnectionListSubPresenter SubPresenter
        {
            get
            {
                return _subPresenter;
            }
        }

        /// <summary>
        /// Resolved on every read, so it reflects whichever View the sub-presenter holds at that
        /// moment.
        /// </summary>
        public object View
        {
            get { return _subPresenter.View; }
        }

        public object IDhView {get; private set;}
        #endregion

        #region MODEL

        private IDhConnectionListPM Model { get; set; }

        #endregion

        #region IContainingCommands Members

        public FendeVel.Unity.Common.Commands.ICommands Commands
        {
            get;
            set;
        }

        public AgentCommand2 cmdRefresh
        {
            get;
            set;
        }

        public AgentCommand2 cmdFind
        {
            get;
            set;
        }

        public AgentCommand2 CmdExplore
        {
            get;
            set;
        }

        public AgentCommand2 CmdProfile
        {
            get;
            set;
        }

        #endregion
    }
}
