/*
 * Gives the customize editors their own command objects that look like the shared editor commands.
 * The constructor copies the text, icon, tooltip and key gesture of six commands from the injected
 * ICommands into new CompoundCommand instances, and builds a ReloadQKB command from resource
 * strings and an icon from the icon service. Key binding calls are passed on to the shared
 * ICommands.
 */
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System.Windows.Input;

namespace FendeVel.Unity.CustomizeEditors.Commands {
    public class CustomizeCommands : ICustomizeCommands {
        /// <summary>
        /// Kept only so that AddKeyBinding and RemoveKeyBinding can pass their calls on.
        /// </summary>
        ICommands commands;

        public CustomizeCommands(ICommands commands, IQKBIconService qkbIconService) {
            this.commands = commands;
            this.Undo = Clone(commands.Undo);
            this.Redo = Clone(commands.Redo);
            this.Save = Clone(commands.Save);
            this.SaveAs = Clone(commands.SaveAs);
            // ReloadQKB has no counterpart in the shared commands and gets no key gesture.
            this.ReloadQKB = new CompoundCommand(Properties.Resources.CommandReloadQKB, qkbIconService.GetActionIcon("QKBReload16.png"), Properties.Resources.CommandReloadQKBToolTip);
            this.Refresh = Clone(commands.Refresh);
            // Dock copies DetachTab, so it shows DetachTab's text, icon and key gesture.
            this.Dock = Clone(commands.DetachTab);
        }

        /// <summary>
        /// Only these four values go to the new instance.
        /// </summary>
        CompoundCommand Clone(CompoundCommand cmd) {
            return new CompoundCommand(cmd.Text, cmd.Icon, cmd.ToolTip, cmd.KeyGesture);
        }

        public CompoundCommand Undo { get; private set; }
        public CompoundCommand Redo { get; private set; }
        public CompoundCommand Save { get; private set; }
        public CompoundCommand SaveAs { get; private set; }
        public CompoundCommand ReloadQKB { get; private set; }
        public CompoundCommand Refresh { get; private set; }
        public CompoundCommand Dock { get; private set; }

        public void AddKeyBinding(IEditorView view, CompoundCommand compoundCommand) {
            commands.AddKeyBinding(view, compoundCommand);
        }

        public void RemoveKeyBinding(IEditorView view, CompoundCommand compoundCommand) {
            commands.RemoveKeyBinding(view, compoundCommand);
        }

    }
}
