using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using Unity;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// The summary tab of an entity: the portlets a module registered for the entity's type (a list of presenter
    /// types under the key entity type + <see cref="EntitySummaryKeys.Portlets"/>), each resolved from the
    /// container that holds the entity, laid out by a portlets container. No list, no portlets.
    /// </summary>
    public class EntitySummaryPresenter : IEntitySummaryPresenter, IDisposable
    {
        private readonly IPortletsContainerPresenter portlets;

        public EntitySummaryPresenter(IUnityContainer container, IEntity entity, IPortletsContainerPresenter portlets)
        {
            this.portlets = portlets;
            Header = "Summary";
            var list = new List<IPortletPresenter>();
            string key = entity.Type + EntitySummaryKeys.Portlets;
            if (container.IsRegistered<IList<Type>>(key))
            {
                foreach (Type type in container.Resolve<IList<Type>>(key))
                    list.Add((IPortletPresenter)container.Resolve(type));
            }
            portlets.Portlets = list;
            View = portlets.View;
        }

        public object Header { get; private set; }

        public object View { get; private set; }

        public void Dispose()
        {
            portlets.Dispose();
        }
    }
}
