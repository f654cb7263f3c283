/*
 * Labelled item that groups a read-only list of nested IPropertyItem properties.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyItemGroup : ILabelPropertyItem 
    {
        IList<IPropertyItem> Properties{get;}
    }
}
