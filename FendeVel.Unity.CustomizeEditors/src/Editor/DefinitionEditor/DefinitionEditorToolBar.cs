/*
 * A tool bar that rebuilds its buttons each time Model is set. Any value other than a
 * DefinitionEditorPresenter leaves it empty. A presenter gives save, undo, redo and refresh, then
 * a separator, then a shorter diagram set than the menu's, which adds zoom in and out.
 */
namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    using System.Windows.Controls;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.CustomizeEditors.Commands;
    using Microsoft.Practices.Unity;

    /// <summary>The definition editor's tool bar: save, undo, redo, refresh, then the diagram commands.</summary>
    public class DefinitionEditorToolBar : ToolBar
    {
        public object Model
        {
            get { return DataContext; }
            set
            {
                DataContext = value;
                // Clearing first keeps a reassigned model from doubling the buttons.
                Items.Clear();
                var presenter = value as DefinitionEditorPresenter;
                if (presenter == null) return;
                foreach (var command in new[] { presenter.Commands.Save, presenter.Commands.Undo, presenter.Commands.Redo, presenter.Commands.Refresh })
                {
                    Items.Add(EditorCommandItems.Button(command));
                }
                Items.Add(new Separator());
                // Taken from the presenter's container, like the menu's, so both show the same
                // editor's commands.
                var defCommands = presenter.Container.Resolve<IDefinitionCommands>();
                foreach (var command in new[] { defCommands.Insert, defCommands.Remove, defCommands.MoveUp, defCommands.MoveDown, defCommands.AddNote, defCommands.AutoLayout, defCommands.ZoomIn, defCommands.ZoomOut })
                {
                    Items.Add(EditorCommandItems.Button(command));
                }
            }
        }
    }
}
