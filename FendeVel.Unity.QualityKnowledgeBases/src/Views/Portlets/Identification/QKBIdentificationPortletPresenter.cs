/*
 * Shows the identification details of a quality knowledge base in a left-side portlet: its path,
 * its name and its active and private flags. Assigning QKBEntity with a base or a locale selects
 * that entity for the command set, binds this presenter and the commands to the view, and hooks
 * the base's PropertyChanged so that any change re-raises the four display properties. Aggregator
 * events for closing and for dirty changes refresh the commands when they concern the shown base.
 * Call Dispose only after a base has been assigned, since it detaches from _qkb.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Provider;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.Portlets.Identification
{
    public class QKBIdentificationPortletPresenter : IQKBPortletPresenter
    {
        #region Private Fields
        private IQKBIdentificationPortletView _view;
        private QKBCommands _cmdQKB;
        private IDMSQKB _qkb;
        private IQKBLocale _locale;
        private IEventAggregator _aggregator;
        private IUnityContainer _container;
        #endregion

        #region Interface Constructor
        public QKBIdentificationPortletPresenter(IUnityContainer container, IEventAggregator aggregator, IQKBIdentificationPortletView view, QKBCommands cmdQKB)
        {
            _container = container;
            _aggregator = aggregator;
            _cmdQKB = cmdQKB;
            _view = view;
            // Both handlers are delivered on the UI thread, so they can refresh the commands
            // directly; Dispose removes both.
            _aggregator.GetEvent<QKBClosedEvent>().Subscribe(HandleQKBClosedEvent, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
            _aggregator.GetEvent<QKBDirtyChangedEvent>().Subscribe(OnQKBDirtyChanged, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
        }
        #endregion

        #region "ISubscriber
        private void HandleQKBClosedEvent(IDMSQKB qkbPM)
        {
            // Only the base shown here triggers a refresh; an event arriving before QKBEntity is
            // set is ignored.
            if (_qkb != null && qkbPM.ID == _qkb.ID)
            {
                _cmdQKB.Refresh();
            }
        }

        // Event handler to refresh the toolbar when the qkb Dirty flag changes.
        private void OnQKBDirtyChanged(IDMSQKB qkb)
        {
            // refresh toolbar
            if (_qkb != null && _qkb.ID == qkb.ID)
            {
                _cmdQKB.Refresh();
            }
        }
        #endregion

        #region IViewPresenter Members

        public IEntity QKBEntity
        {
            set
            {
                IDMSQKB previous = _qkb;
                if (value is IDMSQKB)
                {
                    _qkb = (IDMSQKB)value;
                    _cmdQKB.SelectedItems = new List<IEntity>()
                                                {
                                                    _qkb
                                                };
                }
                else if (value is IQKBLocale)
                {
                    // For a locale, the display shows the locale's QKB while the commands act on
                    // the locale itself.
                    _qkb = ((IQKBLocale)value).QKB;
                    _locale = (IQKBLocale)value;
                    _cmdQKB.SelectedItems = new List<IEntity>()
                                                {
                                                    _locale
                                                };
                }
                else return;
                // Reached only for a base or a locale. The handler moves from the previous
                // base to the current one, so Dispose has only one to remove.
                _view.Model = this;
                _view.Commands = _cmdQKB;
                // Assigning the same base again detaches the handler and then reattaches it, so
                // the handler is never attached twice.
                if (previous != null)
                    ((DMSQKB) previous).PropertyChanged -= OnQKBPropertyChanged;
                ((DMSQKB) _qkb).PropertyChanged += OnQKBPropertyChanged;
            }
        }

        private void OnQKBPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // All four properties are raised whatever changed; a name change, for example, also
            // makes the view re-read Path, IsActive and IsPrivate.
            FirePropertyChanged("Path");
            FirePropertyChanged("Name");
            FirePropertyChanged("IsActive");
            FirePropertyChanged("IsPrivate");
        }

        public PortletsContainerSide Side
        {
            get { return PortletsContainerSide.Left; }
        }

        public object Header
        {
            get { return Resources.QKBIdentificationPortletPresenterHeader; }
        }

        public object View
        {
            get
            {
                return _view;
            }
        }
        #endregion

        #region IPropertiesPageView

        /// <summary>
        /// These getters read _qkb directly, so they are valid only once QKBEntity has set a base,
        /// which is also the point at which the view receives this presenter as its model.
        /// </summary>
        public string Path
        {
            get { return _qkb.Path; }
        }

        public string Name
        {
            get { return _qkb.Name; }
        }

        public bool IsActive
        {
            get { return _qkb.IsActiveForApp; }
        }

        public bool IsPrivate
        {
            get { return _qkb.IsPrivate; }
        }

        #endregion

        #region "PropertyChange
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public void Dispose()
        {
            // Cleanup
            ((DMSQKB)_qkb).PropertyChanged -= OnQKBPropertyChanged;
            // Unsubscribe is passed the same handler methods that were subscribed in the
            // constructor.
            _aggregator.GetEvent<QKBClosedEvent>().Unsubscribe(HandleQKBClosedEvent);
            _aggregator.GetEvent<QKBDirtyChangedEvent>().Unsubscribe(OnQKBDirtyChanged);
        }
    }
}
