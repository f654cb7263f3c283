using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>A yes/no property that enables the properties grouped under it.</summary>
    public interface IPropertyBooleanGroupItem : ISimpleValuePropertyItem<bool>, INeedConfirmPropertyItem
    {
        IList<IPropertyItem> Properties { get; }
    }
}
