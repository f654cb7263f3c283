namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// The studio's visual command: a framework visual command (text, icon, tool tip, key gesture, enabled,
    /// checked, visible) that the studio's menus, tool bars and command lists hold.
    /// </summary>
    public interface IVisualCommand : FendeVel.Framework.Commands.IVisualCommand
    {
    }
}
