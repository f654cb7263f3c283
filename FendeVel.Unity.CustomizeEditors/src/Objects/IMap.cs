using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    /// <summary>
    /// A list of string pairs that are edited and saved as a whole.
    /// </summary>
    public interface IMap : IEntity
    {
        /// <summary>
        /// Gets the entries.
        /// </summary>
        /// <value>The entries.</value>
        IList<StringPair> Entries { get; }
        /// <summary>
        /// Saves all the entries.
        /// </summary>
        /// <param name="errMsg">The information about error.</param>
        /// <returns>whether save entries successful or not.</returns>
        bool SaveEntries(IList<StringPair> currentList, out string errMsg);
    }
}
