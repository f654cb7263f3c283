using System.Windows.Controls;

namespace FendeVel.Unity.Common.Controls
{
    /// <summary>
    /// A separator for toolbars and context menus that the studio's menus list among their commands.
    /// </summary>
    public class SuperSeparator : Separator
    {
    }
}
