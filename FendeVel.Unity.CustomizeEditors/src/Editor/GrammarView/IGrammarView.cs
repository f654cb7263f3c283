/*
 * Grammar view contract that receives its model through a write-only property.
 */
namespace FendeVel.Unity.CustomizeEditors.Editor.GrammarView
{
    public interface IGrammarView
    {
        object Model { set; }
    }
}
