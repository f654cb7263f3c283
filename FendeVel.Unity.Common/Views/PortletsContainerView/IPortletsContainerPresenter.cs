using System;
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Views.PortletsContainerView
{
    /// <summary>Lays out portlets in two columns, each on the side it asks for.</summary>
    public interface IPortletsContainerPresenter : IDisposable
    {
        IList<IPortletPresenter> Portlets { get; set; }

        object View { get; }
    }
}
