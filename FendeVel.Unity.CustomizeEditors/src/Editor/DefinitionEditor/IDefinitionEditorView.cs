/*
 * Editor view for definitions that receives its model through a write-only property.
 */
using System.Windows;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    public interface IDefinitionEditorView : IEditorView
    {
        object Model { set; }       
    }
}
