/*
 * Property item with two settable flags, Defined and Applied, for token combination rules.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyTokenCombinationRulesItem:IPropertyItem
    {
        bool Defined { get; set; }
        bool Applied { get; set; }
    }
}
