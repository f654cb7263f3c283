/*
 * Labelled item that maps each Sensitivity to a list of token matchcode items, with a reset to
 * defaults, an overlap switch, a read-only overlap state and integer bounds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyMatchcodeLayoutItem:ILabelPropertyItem
    {
        IDictionary<Sensitivity, IList<ITokenMatchcodeItem>> Items { get; }
        void SetToDefaults();
        bool EnableOverlap { get; set; }
        bool IsOverlap { get; }
        int Maximum { get; }
        int Minmum { get; }
    }
}
