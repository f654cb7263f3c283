/*
 * Pairs a token with child items that each join an AbbrevDescInfo to a string; the base class
 * copies the children into an observable collection.
 */
using System.Collections.Generic;

using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class NoSolutionMapping : TokenMappingItem<KeyValuePair<AbbrevDescInfo, string>>
    {
        public NoSolutionMapping(string token, IList<KeyValuePair<AbbrevDescInfo, string>> childrenItems)
            :base(token, childrenItems)
        {
        }
    }
}
