using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>An ordered list of tokens, each with a flag.</summary>
    public interface IPropertyTokenConfigItem : IPropertyListItem<KeyValuePair<string, bool>>
    {
    }
}
