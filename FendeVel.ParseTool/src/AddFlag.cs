/*
 * Dialog for a single flag name; it refuses OK with a warning until IsValidFlag accepts the
 * trimmed text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks for the name of a chop flag: letters, digits and underscores only.
    /// </summary>
    public class AddFlag : Form
    {
        private TextBox flagText;

        public AddFlag()
        {
            Text = "Add Flag";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 80);
            flagText = new TextBox { Location = new Point(60, 10), Width = 270 };
            Button okButton = new Button { Text = "OK", Location = new Point(174, 45), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(255, 45), DialogResult = DialogResult.Cancel };
            // The button has already set DialogResult to OK; setting None keeps the dialog open so
            // the name can be corrected.
            okButton.Click += delegate
            {
                if (!IsValidFlag(FlagText))
                {
                    MessageBox.Show("A flag name is made of letters, digits and underscores", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                }
            };
            Controls.AddRange(new Control[] { new Label { Text = "&Flag:", Location = new Point(12, 14), AutoSize = true }, flagText, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Trimmed on read, so " A_1 " is checked and returned as "A_1".
        /// </summary>
        public string FlagText { get { return flagText.Text.Trim(); } set { flagText.Text = value ?? ""; } }

        public static bool IsValidFlag(string flag)
        {
            // Empty text is rejected, including text that was only spaces before trimming.
            if (flag.Length == 0)
                return false;
            foreach (char c in flag)
            {
                // IsLetterOrDigit covers all of Unicode, so accented and non-Latin letters pass; a
                // hyphen or an inner space, as in "A-1", fails.
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return false;
            }
            return true;
        }
    }
}
