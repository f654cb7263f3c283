using System.Collections.Generic;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The list of a federation server's DSNs.</summary>
    public interface IDhConnectionListSubPresenter
    {
        object View { get; }
        object Model { get; set; }
        ReadOnlyCollection<IDatabaseConnection> DsnConnectionItems { get; }

        /// <summary>Shows these DSNs (an empty list loads them).</summary>
        void SetItems(IList<IDatabaseConnection> items);

        void DisposeFromTree();
    }
}
