/*
 * Shows the details panel for one locale of a quality knowledge base. The constructor registers
 * the locale and a resolved locale service in the container, builds the icon and title from the
 * base's lock state, and, for licensed locales only, fills the tab list with every file-details
 * presenter the container resolves. Lock-change and reload events for the same base are matched by
 * ID. A reload refreshes the tabs, while a lock change builds a fresh presenter in a new child
 * container and publishes it. Dispose detaches the view, disposes the tabs and drops both
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.Common.Events;
using System.Windows.Media;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView
{
    public class QKBLocaleDetailsPresenter : IQKBLocaleDetailsPresenter
    {
        #region Private Fields

        private IUnityContainer container;
        private IEventAggregator aggregator;
        private IQKBIconService svcIcons;
        private IMessageBoxService svcMessage;
        private IQKBLocaleDetailsView view;
        /// <summary>
        /// The lock state the current title and icon were built with; HandleQKBLockChanged compares
        /// each incoming event against it.
        /// </summary>
        private bool hasLockFlag;
        private IQKBLocaleService svcLocale;

        #endregion

        #region Public Properties
        /// <summary>
        /// Tab panel elements presenters list.
        /// </summary>
        public IList<IQKBFileDetailsPresenter> Tabs
        {
            get;
            private set;
        }

        /// <summary>
        /// Tab panel selected index.
        /// </summary>
        public static int SelectedTabIndex
        {
            // Static, so every instance of this presenter shares one value; refresh calls pass
            // whether a tab's index equals it.
            get;
            set;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs locale details presenter.
        /// </summary>
        /// <param name="entity">Entity.</param>
        /// <param name="container">Unity container.</param>
        /// <param name="aggregator">Unity event aggregator.</param>
        /// <param name="svcIcon">QKB icon service.</param>
        /// <param name="view">Locale details panel view.</param>
        public QKBLocaleDetailsPresenter(IEntity entity, IUnityContainer container, IEventAggregator aggregator,
            IMessageBoxService svcMessage, IQKBIconService svcIcon, IQKBLocaleDetailsView view)
        {
            this.view = view;
            this.container = container;
            this.aggregator = aggregator;
            this.svcIcons = svcIcon;
            this.svcMessage = svcMessage;

            // For non-locale entities Locale stays null, yet the event subscriptions below still
            // happen, so their handlers check Locale before reading Locale.QKB.
            if (entity is IQKBLocale)
            {
                IQKBLocale locale = entity as IQKBLocale;
                Locale = locale;
                // These are registered before the tabs are resolved below, so tab presenters
                // created from this container can be given this locale and service.
                this.container.RegisterInstance<IQKBLocale>(locale);

                svcLocale = container.Resolve<IQKBLocaleService>();
                this.container.RegisterInstance<IQKBLocaleService>(svcLocale);

                hasLockFlag = locale.QKB.IsLockedByAnotherProcess;

                Icon = svcIcons.GetBigLocaleIcon(locale, hasLockFlag);
                Title = GetTitle(locale, hasLockFlag);

                IsLocaleLicensed = locale.IsLicensed;
                // Unlicensed locales get no tabs and Tabs stays null, which the visibility, reload
                // and dispose paths check for.
                if (IsLocaleLicensed)
                {
                    Tabs = new List<IQKBFileDetailsPresenter>();
                    // Tabs are added to the list and to the view in one pass, so both are built in
                    // the same order.
                    foreach (IQKBFileDetailsPresenter tab in container.ResolveAll<IQKBFileDetailsPresenter>())
                    {
                        Tabs.Add(tab);
                        this.view.AddTab(tab.Title, tab.View);
                    }
                }

                this.view.Model = this;
                // The view is wired only when a locale was given; Dispose removes this handler.
                this.view.IsVisibleChanged += new EventHandler(OnViewIsVisibleChanged);
            }

            // Lock changes are delivered on the UI thread, where the handler can show a message
            // box and publish a replacement panel. Reloads run on whatever thread publishes them.
            this.aggregator.GetEvent<QKBLockChangedEvent>().Subscribe(HandleQKBLockChanged, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBReloadedEvent>().Subscribe(OnQKBReloaded, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.PublisherThread);
        }
        #endregion

        #region Private Methods
        private void OnViewIsVisibleChanged(object sender, EventArgs e)
        {
            // When the view becomes visible, only the first tab is refreshed, and it is told
            // whether it is the selected one.
            if (view.IsVisible && Tabs != null)
            {
                if (Tabs[0] is Common.Miscellaneous.IRefreshable)
                    (Tabs[0] as Common.Miscellaneous.IRefreshable).Refresh(SelectedTabIndex == 0);
            }
        }

        /// <summary>
        /// Picks the locked or the plain title resource. Both get the base name and the locale's
        /// full path, and the locked one also gets the locked-text resource as a third argument.
        /// </summary>
        private string GetTitle(IQKBLocale locale, bool isLocked)
        {
            if (isLocked)
                return string.Format(Properties.Resources.DefinitionListTopLockedLabel,
                    locale.QKB.Name, GetFullPath(locale),
                    Properties.Resources.DefinitionListTopLabelLockedText);
            return string.Format(Properties.Resources.DefinitionListTopLabel,
                locale.QKB.Name, GetFullPath(locale));
        }

        /// <summary>
        /// Gets the locale full path
        /// </summary>
        private string GetFullPath(IQKBLocale locale)
        {
            // Recurses up the parent chain, so the root's name comes first. For example, for
            // locale B whose parent A has no parent, the result is DefinitionListTopLabel
            // formatted with A and B.
            if (locale.Parent != null)
                return string.Format(Properties.Resources.DefinitionListTopLabel,
                    GetFullPath(locale.Parent),locale.Name);
            return locale.Name;
        }

        private void HandleQKBLockChanged(IDMSQKB qkbPM)
        {
            // Events for other bases, or events that arrive when no locale was given, are ignored.
            if (Locale != null && qkbPM.ID == Locale.QKB.ID)
            {
                // Nothing happens unless the reported lock state differs from the one this panel
                // was built with.
                if (qkbPM.IsLockedByAnotherProcess != hasLockFlag)
                {
                    // Example: built unlocked (flag false), an event reports locked, so the
                    // warning is shown, the flag becomes true and the panel is rebuilt. Built
                    // locked (flag true), an event reports unlocked, so no message is shown and
                    // the panel is rebuilt, with the new presenter reading the current lock state
                    // in its own constructor.
                    if (!hasLockFlag)
                    {
                        svcMessage.Show(Properties.Resources.QualityKnowledgeBaseCommandsLoadedLockedQKBPromtMsgFmt,
                            Properties.Resources.QualityKnowledgeBaseCommandsOpenLockedQKBPromtTitle,
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                        hasLockFlag = true;
                    }

                    var locale = Locale;
                    // A child of the parent container gives the replacement presenter a fresh
                    // scope with the locale registered as IEntity, so its constructor takes the
                    // locale branch and registers its own instances.
                    var local = container.Parent.CreateChildContainer();
                    local.RegisterInstance<IEntity>(locale);
                    var presenter = local.Resolve<IQKBLocaleDetailsPresenter>();
                    aggregator.GetEvent<ShowDetailsEvent>().Publish(presenter);
                }
            }
        }

        private void OnQKBReloaded(IDMSQKB qkb)
        {
            // Refreshes every IRefreshable tab when its base is reloaded, telling each whether its
            // position equals SelectedTabIndex; other tabs are skipped.
            if (Locale != null && Locale.QKB.ID == qkb.ID && Tabs != null)
            {
                foreach (var tab in Tabs)
                {
                    int tabIndex = Tabs.IndexOf(tab);
                    if (tab is Common.Miscellaneous.IRefreshable)
                        (tab as Common.Miscellaneous.IRefreshable).Refresh(SelectedTabIndex == tabIndex);
                }
            }
        }

        #endregion

        #region IQKBLocaleDetailsPresenter Members

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            if (view != null)
            {
                // Removing a newly created delegate works because delegates to the same method on
                // the same instance compare equal.
                view.IsVisibleChanged -= new EventHandler(OnViewIsVisibleChanged);
                view.Model = null;
                view = null;
            }

            if (Tabs != null)
            {
                foreach (IQKBFileDetailsPresenter tab in Tabs)
                {
                    tab.Dispose();
                }
                Tabs.Clear();
            }

            // Both unsubscriptions run even for non-locale entities, because the constructor
            // subscribes in every case.
            aggregator.GetEvent<QKBLockChangedEvent>().Unsubscribe(HandleQKBLockChanged);
            aggregator.GetEvent<QKBReloadedEvent>().Unsubscribe(OnQKBReloaded);
        }

        /// <summary>
        /// View
        /// </summary>
        public object View
        {
            get
            {
                return view;
            }
        }

        #endregion

        #region IDetailspresenter Members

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

        /// <summary>
        /// Get a value indicating whether the locale is licensed.
        /// </summary>
        public bool IsLocaleLicensed
        {
            get;
            private set;
        }

        public IQKBLocale Locale
        {
            get;
            private set;
        }
    }
}
