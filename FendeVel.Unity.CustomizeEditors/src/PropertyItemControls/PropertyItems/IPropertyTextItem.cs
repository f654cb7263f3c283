/*
 * String value item with a default text, a flag for accepting returns and a maximum length.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyTextItem : ISimpleValuePropertyItem<string>
    {
        string DefaultText { get; }
        bool AcceptReturn { get; }
        int MaxLength { get; }
    }
}
