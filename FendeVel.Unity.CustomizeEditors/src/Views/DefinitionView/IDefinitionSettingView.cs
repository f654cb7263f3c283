/*
 * Settings view that receives its model through a write-only property.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
    public interface IDefinitionSettingView
    {
        object Model { set; }
    }
}
