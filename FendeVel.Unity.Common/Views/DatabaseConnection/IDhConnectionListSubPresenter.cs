using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The list of a federation server's DSNs.</summary>
    public interface IDhConnectionListSubPresenter
    {
        /// <summary>Shows these DSNs (an empty list loads them).</summary>
        void SetItems(IList<IDatabaseConnection> items);
    }
}
