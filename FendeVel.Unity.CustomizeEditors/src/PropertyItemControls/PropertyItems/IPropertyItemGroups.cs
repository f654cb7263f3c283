/*
 * Property item exposing a read-only list of IPropertyItemGroup entries; with no access modifier
 * it is internal to its assembly.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    interface IPropertyItemGroups:IPropertyItem
    {
        IList<IPropertyItemGroup> Groups { get; }
    }
}
