/*
 * Presents one entity's identification details in the left column of a portlet container. The
 * constructor casts the given entity to IDMSEntity and makes itself the view's model, so the view
 * binds directly to the getters here. Each getter that reads the entity falls back to false or an
 * empty string when the entity is not an IDMSEntity, so the view can bind without null checks.
 */
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.EntityView;
using Microsoft.Practices.Unity;
using System;
using System.ComponentModel;


namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityInformationPortletView
{
    class DMSEntityIdentificationPortletPresenter : IDMSEntityIdentificationPortletPresenter
    {
        #region Members
        private IUnityContainer _container;
        private IDMSEntityIdentificationPortletView _view;
        private IDMSEntity _dmsEntity;
        #endregion

        #region Constructors
        public DMSEntityIdentificationPortletPresenter(IUnityContainer container, IEntity entity, IDMSEntityIdentificationPortletView view)
        {
            _container = container;

            // `as` yields null for any entity that is not an IDMSEntity, and each getter below
            // checks for that null.
            _dmsEntity = entity as IDMSEntity;
            _view = view;
            View = _view;
            // Hands the presenter itself to the view. The shown view stores it as its DataContext,
            // so bindings resolve against Name, Type and the WSDL flags.
            _view.Model = this;

            Header = Properties.Resources.DMSEntityIdentificationTitle;
        }
        #endregion

        #region IPortletPresenter Members
        public PortletsContainerSide Side
        {
            get
            {
                return PortletsContainerSide.Left;
            }
        }
        /// <summary>
        /// True only for the two real-time container types. For example, a ContainerType of
        /// "RealTimeProcessService" gives true, while any other string or a missing entity gives
        /// false. The comparison is exact and case-sensitive.
        /// </summary>
        public bool HasJobWSDLVisible
        {
            get
            {
                if (_dmsEntity != null && (_dmsEntity.ContainerType == "RealTimeDataService" || _dmsEntity.ContainerType == "RealTimeProcessService"))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Reports whether a WSDL has been created, whatever the container type is, so it can be
        /// true while HasJobWSDLVisible is false.
        /// </summary>
        public bool HasJobWSDL
        {
            get
            {
                if (_dmsEntity != null)
                {
                    return _dmsEntity.IsWSDLCreated;
                }
                return false;
            }
        }
        public String Type
        {
            get
            {
                if (_dmsEntity != null) return _dmsEntity.Type;
                return "";
            }
        }
        public String Name
        {
            get
            {
                if (_dmsEntity != null) return _dmsEntity.Name;
                return "";
            }
        }
        public object Header { get; private set; }
        public object View { get; private set; }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
