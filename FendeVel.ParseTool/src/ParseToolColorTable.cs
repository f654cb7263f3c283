using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Colors of the tool's menus, tool bar and context menus: the system's control colors.
    /// </summary>
    public class ParseToolColorTable : ProfessionalColorTable
    {
        public ParseToolColorTable()
        {
            UseSystemColors = true;
        }
    }
}
