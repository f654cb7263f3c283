/*
 * Static helpers for Windows Forms menus and for checking text input. One builds a new
 * ToolStripMenuItem from an existing item's appearance and behaviour settings. One turns a menu
 * item and its direct dropdown entries on or off together. One tests whether a string parses as an
 * int. The methods keep no state, so they can be called in any order.
 */
using System;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// This class contains miscellaneous utility methods.
    /// </summary>
    public class MiscUtils
    {
        /// <summary>
        /// Create a copy of the specified ToolStripMenuItem.
        /// </summary>
        /// <param name="sourceMenu">ToolStripMenuItem to copy</param>
        /// <returns>Copy of specified menu item</returns>
        public static ToolStripMenuItem CloneMenuItem(ToolStripMenuItem sourceMenu)
        {
            // The clone gets only the properties assigned below. Its DropDownItems and event
            // handlers are never set, so it has no submenu entries and does nothing when clicked
            // until the caller wires it up.
            var destMenu = new ToolStripMenuItem();

            destMenu.AccessibleName = sourceMenu.AccessibleName;
            destMenu.AccessibleRole = sourceMenu.AccessibleRole;
            destMenu.Alignment = sourceMenu.Alignment;
            destMenu.AllowDrop = sourceMenu.AllowDrop;
            destMenu.Anchor = sourceMenu.Anchor;
            destMenu.AutoSize = sourceMenu.AutoSize;
            destMenu.AutoToolTip = sourceMenu.AutoToolTip;
            destMenu.BackColor = sourceMenu.BackColor;
            destMenu.BackgroundImage = sourceMenu.BackgroundImage;
            destMenu.BackgroundImageLayout = sourceMenu.BackgroundImageLayout;
            destMenu.Checked = sourceMenu.Checked;
            destMenu.CheckOnClick = sourceMenu.CheckOnClick;
            // CheckState is assigned after Checked so that the clone ends with the source's exact
            // state, including Indeterminate, which the Checked boolean cannot express.
            destMenu.CheckState = sourceMenu.CheckState;
            destMenu.DisplayStyle = sourceMenu.DisplayStyle;
            destMenu.Dock = sourceMenu.Dock;
            destMenu.DoubleClickEnabled = sourceMenu.DoubleClickEnabled;
            destMenu.Enabled = sourceMenu.Enabled;
            destMenu.Font = sourceMenu.Font;
            destMenu.ForeColor = sourceMenu.ForeColor;
            destMenu.Image = sourceMenu.Image;
            destMenu.ImageAlign = sourceMenu.ImageAlign;
            destMenu.ImageScaling = sourceMenu.ImageScaling;
            destMenu.ImageTransparentColor = sourceMenu.ImageTransparentColor;
            destMenu.Margin = sourceMenu.Margin;
            destMenu.MergeAction = sourceMenu.MergeAction;
            destMenu.MergeIndex = sourceMenu.MergeIndex;
            destMenu.Name = sourceMenu.Name;
            destMenu.Overflow = sourceMenu.Overflow;
            destMenu.Padding = sourceMenu.Padding;
            destMenu.RightToLeft = sourceMenu.RightToLeft;
            destMenu.ShortcutKeys = sourceMenu.ShortcutKeys;
            destMenu.ShowShortcutKeys = sourceMenu.ShowShortcutKeys;
            destMenu.Tag = sourceMenu.Tag;
            destMenu.Text = sourceMenu.Text;
            destMenu.TextAlign = sourceMenu.TextAlign;
            destMenu.TextDirection = sourceMenu.TextDirection;
            destMenu.TextImageRelation = sourceMenu.TextImageRelation;
            destMenu.ToolTipText = sourceMenu.ToolTipText;
            // Available reflects the item's own visibility setting rather than Visible, which also
            // depends on the parent being shown. Copying it keeps a hidden source item hidden in
            // the clone.
            destMenu.Available = sourceMenu.Available;

            // Size is copied only for fixed-size items, because an auto-sized item takes its size
            // from its content.
            if (!destMenu.AutoSize)
                destMenu.Size = sourceMenu.Size;

            return destMenu;
        }

        /// <summary>
        /// Enable or disable the specified menu item and its dropdown submenus.
        /// </summary>
        /// <param name="menuItem">Menu item to enable/disable</param>
        /// <param name="enable">Enable or disable</param>
        public static void EnableMenuItemAndDropDowns(ToolStripMenuItem menuItem, bool enable)
        {
            // Only the direct entries are changed; entries nested deeper keep their current
            // Enabled value. A null menuItem throws here, before anything is changed.
            if (menuItem.HasDropDownItems)
            {
                // DropDownItems can hold any ToolStripItem, such as separators, so each entry is
                // cast to the base type rather than to ToolStripMenuItem.
                foreach (var item in menuItem.DropDownItems)
                {
                    ((ToolStripItem)item).Enabled = enable;
                }
            }

            menuItem.Enabled = enable;
        }

        /// <summary>
        /// Returns true if the specified string is an integer.
        /// </summary>
        /// <param name="str">String to check</param>
        /// <returns>True if integer, false if not</returns>
        public static bool IsNumber(string str)
        {
            // int.TryParse accepts an optional sign and surrounding whitespace using the current
            // culture. For example, " -42 " gives true, "4.2" gives false, and "3000000000" gives
            // false because it overflows Int32. Null or empty input gives false rather than
            // throwing.
            if (int.TryParse(str, out _))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
