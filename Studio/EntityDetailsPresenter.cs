using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using Unity;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// The details of an entity, as the modules register them for its type: the details presenter registered
    /// under the type's name (<see cref="IEntityDetailsPresenter"/>), else the tabs listed under the type +
    /// <see cref="EntityDetailsTabsKeys.Tabs"/> (their presenter types, resolved in order; a tab that asks to be
    /// collapsed is left out). Every presenter is resolved from a child container that holds the entity.
    /// </summary>
    public class EntityDetailsPresenter : IViewPresenter, IDisposable
    {
        private readonly IUnityContainer child;
        private readonly List<object> presenters = new List<object>();

        private EntityDetailsPresenter(IUnityContainer child, object view)
        {
            this.child = child;
            View = view;
        }

        public object View { get; private set; }

        /// <summary>The details of an entity; null when its module registered none for its type.</summary>
        public static EntityDetailsPresenter For(IUnityContainer container, IEntity entity)
        {
            if (entity == null || string.IsNullOrEmpty(entity.Type))
                return null;
            string tabsKey = entity.Type + EntityDetailsTabsKeys.Tabs;
            bool hasPresenter = container.IsRegistered<IEntityDetailsPresenter>(entity.Type);
            if (!hasPresenter && !container.IsRegistered<IList<Type>>(tabsKey))
                return null;

            IUnityContainer child = container.CreateChildContainer();
            // The entity is the caller's: the child container must not dispose it.
            child.RegisterInstance<IEntity>(entity, new ExternallyControlledLifetimeManager());
            try
            {
                if (hasPresenter)
                {
                    object presenter = child.Resolve<IEntityDetailsPresenter>(entity.Type);
                    var viewPresenter = presenter as IViewPresenter;
                    var details = new EntityDetailsPresenter(child, viewPresenter != null ? viewPresenter.View : null);
                    details.presenters.Add(presenter);
                    return details;
                }

                var tabs = new TabControl();
                var result = new EntityDetailsPresenter(child, tabs);
                foreach (Type type in child.Resolve<IList<Type>>(tabsKey))
                {
                    var tab = (IEntityDetailsTabPresenter)child.Resolve(type);
                    result.presenters.Add(tab);
                    var tab2 = tab as IEntityDetailsTabPresenter2;
                    if (tab2 != null && tab2.Visibility != Visibility.Visible)
                        continue;
                    tabs.Items.Add(new TabItem { Header = tab.Header, Content = tab.View });
                }
                return result;
            }
            catch
            {
                child.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            foreach (IDisposable presenter in presenters.OfType<IDisposable>())
                presenter.Dispose();
            presenters.Clear();
            child.Dispose();
        }
    }
}
