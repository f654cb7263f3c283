/*
 * Pairs a token with AbbrevDescInfo child items, which the base class copies into an observable
 * collection.
 */
using System.Collections.Generic;

using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class SolutionMapping : TokenMappingItem<AbbrevDescInfo>
    {
        public SolutionMapping(string token, IList<AbbrevDescInfo> childrenItems)
            :base(token, childrenItems)
        {
        }
    }
}
