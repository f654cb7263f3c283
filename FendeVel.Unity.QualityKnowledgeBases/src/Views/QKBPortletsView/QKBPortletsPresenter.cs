/*
 * Builds the details panel for a quality knowledge base from every portlet presenter the container
 * resolves, and hands them to a shared portlets container. QKBEntity accepts a base or one of its
 * locales, keeps the base, sets title and icon from it, and passes the original entity to each
 * portlet. A modify event for the shown base refreshes the title and icon and asks the admin tree
 * to find it; an active change only asks the tree. A lock change resolves a fresh presenter and
 * publishes it for display.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.QualityKnowledgeBases.Views.Portlets;
using System.Windows.Media;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBPortletsView
{
    public class QKBPortletsPresenter : IQKBPortletsPresenter
    {
        #region Precivate Fields
        private IDMSQKB qkb;
        private IQKBIconService svcIcon;
        private IUnityContainer container;
        private IPortletsContainerPresenter view;
        private IList<IQKBPortletPresenter> portlets;
        private IEventAggregator aggregator;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs QKBPortletsPresenter.
        /// </summary>
        /// <param name="svcIcon">QKBIconService.</param>
        /// <param name="view">Portlets container view.</param>
        /// <param name="container">Unity container.</param>
        /// <param name="aggregator">Event aggregator.</param>
        public QKBPortletsPresenter(IQKBIconService svcIcon, IPortletsContainerPresenter view,
            IUnityContainer container, IEventAggregator aggregator)
        {
            this.view = view;
            this.aggregator = aggregator;
            this.svcIcon = svcIcon;
            this.container = container;

            // Each resolved presenter goes into both lists in the same order. The typed list is
            // kept for setting QKBEntity, and the base-typed list is given to the container view.
            portlets = new List<IQKBPortletPresenter>();
            IList<IPortletPresenter> portletPresenters = new List<IPortletPresenter>();
            foreach (IQKBPortletPresenter presenter in container.ResolveAll<IQKBPortletPresenter>())
            {
                portlets.Add(presenter);
                portletPresenters.Add(presenter);
            }

            this.view.Portlets = portletPresenters;

            this.aggregator.GetEvent<QKBModifiedEvent>().Subscribe(OnQKBModified, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBActiveChangedEvent>().Subscribe(OnQKBActiveChanged, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBLockChangedEvent>().Subscribe(OnQKBLockChanged,Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
        }
        #endregion

        #region IQKBPortletsPresenter Members

        /// <summary>
        /// Sets DMS QKB.
        /// </summary>
        public IEntity QKBEntity
        {
            set
            {
                // A locale is reduced to its owning base for the title and icon. Any other entity
                // type returns early and leaves the previous base, title, icon and portlets
                // unchanged.
                if (value is IDMSQKB)
                    qkb = (IDMSQKB)value;
                else if(value is IQKBLocale)
                    qkb = ((IQKBLocale)value).QKB;
                else
                    return;

                Title = qkb.Name;
                Icon = svcIcon.GetQKBIcon(qkb,true);
                // Portlets get the entity as passed, so a locale reaches them as a locale, not as
                // its base.
                foreach (IQKBPortletPresenter presenter in portlets)
                    presenter.QKBEntity = value;
            }
        }

        #endregion

        #region IDialogEditPresenter Members

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            view.Dispose();
            aggregator.GetEvent<QKBModifiedEvent>().Unsubscribe(OnQKBModified);
            aggregator.GetEvent<QKBActiveChangedEvent>().Unsubscribe(OnQKBActiveChanged);
            aggregator.GetEvent<QKBLockChangedEvent>().Unsubscribe(OnQKBLockChanged);
        }

        public object View
        {
            get { return view.View; }
        }

        #endregion

        #region IDetailsViewPregenter Members

        public ImageSource Icon
        {
            get;
            private set;
        }

        public string Title
        {
            get;
            private set;
        }

        public string Type
        {
            get;
            private set;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Occurs when some qkb changed.
        /// </summary>
        private void OnQKBModified(IDMSQKB qkb)
        {
            // Only the shown base is matched by ID. A modified event before QKBEntity is set is
            // ignored.
            if (this.qkb != null && this.qkb.ID == qkb.ID)
            {
                // Name and icon are read from the held object, not from the event's payload, which
                // serves only to match the ID.
                Title = this.qkb.Name;
                Icon = svcIcon.GetQKBIcon(this.qkb,true);
                aggregator.GetEvent<FindInAdminTreeEvent>().Publish(this.qkb);
            }
        }

        private void OnQKBActiveChanged(QKBActiveChangedPayLoad args)
        {
            // Matches when the shown base either became or stopped being active. It compares with
            // object.Equals rather than by ID, unlike the other handlers.
            if (object.Equals(args.NewValue, qkb) || object.Equals(args.OldValue, qkb))
            {
                aggregator.GetEvent<FindInAdminTreeEvent>().Publish(qkb);
            }
        }

        private void OnQKBLockChanged(IDMSQKB qkb)
        {
            if (this.qkb != null && this.qkb.ID == qkb.ID)
            {
                // The new presenter is given the base, not any locale originally passed, and is
                // then published for display.
                IQKBPortletsPresenter presenter = container.Resolve<IQKBPortletsPresenter>();
                presenter.QKBEntity = this.qkb;
                aggregator.GetEvent<ShowDetailsEvent>().Publish(presenter);
            }
        }

        #endregion
    }
}
