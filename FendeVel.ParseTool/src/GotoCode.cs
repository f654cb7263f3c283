/*
 * Builds a dialog that asks for a hexadecimal code point and accepts it only when it lies inside
 * one of the blocks given through CodeBlockList. The caller may seed CodePoint, which also fills
 * the text box, and then calls ShowDialog. On OK, the click handler runs the static ParseCodePoint
 * and either stores the value for CodePoint or warns and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks for a code point (hexadecimal) to go to in the chop table; it must fall in one of the
    /// character blocks.
    /// </summary>
    public class GotoCode : Form
    {
        private TextBox codeText;
        /// <summary>
        /// Changes only on a successful OK, so after Cancel CodePoint still returns the value it
        /// had before.
        /// </summary>
        private uint codePoint;
        private List<CharacterBlock> blocks = new List<CharacterBlock>();

        public GotoCode()
        {
            Text = "Go To Code Point";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 80);
            codeText = new TextBox { Location = new Point(110, 10), Width = 180, CharacterCasing = CharacterCasing.Upper };
            Button okButton = new Button { Text = "OK", Location = new Point(134, 45), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(215, 45), DialogResult = DialogResult.Cancel };
            okButton.Click += okButton_Click;
            Controls.AddRange(new Control[] { new Label { Text = "&Code point (hex):", Location = new Point(12, 14), AutoSize = true }, codeText, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            uint value;
            if (!ParseCodePoint(codeText.Text, blocks, out value))
            {
                MessageBox.Show("Please enter the hexadecimal code point of a character in one of the blocks", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The OK button has already handed its DialogResult to the form when Click runs;
                // setting None here cancels the close.
                DialogResult = DialogResult.None;
                return;
            }
            codePoint = value;
        }

        /// <summary>
        /// X4 pads to at least four upper-case hex digits: 65 shows as 0041 and 0x1F600 as 1F600.
        /// </summary>
        public uint CodePoint { get { return codePoint; } set { codePoint = value; codeText.Text = value.ToString("X4"); } }
        public List<CharacterBlock> CodeBlockList { set { blocks = value ?? new List<CharacterBlock>(); } }

        /// <summary>Reads a hexadecimal code point ("U+" allowed) that lies in one of the blocks.</summary>
        public static bool ParseCodePoint(string text, List<CharacterBlock> blocks, out uint value)
        {
            text = text.Trim();
            if (text.StartsWith("U+", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            // For example, " u+00e9 " is trimmed, loses its prefix and parses as 0xE9 (233). Empty
            // text, non-hex characters, a 0x prefix or a value above uint.MaxValue fail here.
            if (!uint.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                return false;
            // Block bounds are inclusive; an empty block list rejects every value.
            foreach (CharacterBlock block in blocks)
            {
                if (value >= block.Start && value <= block.End)
                    return true;
            }
            return false;
        }
    }
}
