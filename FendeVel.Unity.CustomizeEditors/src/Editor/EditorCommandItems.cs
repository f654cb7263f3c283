namespace FendeVel.Unity.CustomizeEditors.Editor
{
    using System.Windows.Controls;
    using FendeVel.Unity.Common.Commands;

    /// <summary>Makes the buttons and menu items of the editors' tool bars and menus from their commands.</summary>
    internal static class EditorCommandItems
    {
        public static Button Button(CompoundCommand command)
        {
            return new Button { Command = command, Content = command.Text, ToolTip = command.ToolTip };
        }

        public static MenuItem MenuItem(CompoundCommand command)
        {
            return new MenuItem { Command = command, Header = command.Text, ToolTip = command.ToolTip };
        }
    }
}
