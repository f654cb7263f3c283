/*
 * Dialog holding one word; OK closes it without any check, so the caller must handle empty or
 * space-padded text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks for a vocabulary word.
    /// </summary>
    public class AddWord : Form
    {
        private TextBox wordText;

        public AddWord()
        {
            Text = "Add Word";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 80);
            wordText = new TextBox { Location = new Point(60, 10), Width = 270 };
            Button okButton = new Button { Text = "OK", Location = new Point(174, 45), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(255, 45), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "&Word:", Location = new Point(12, 14), AutoSize = true }, wordText, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Not trimmed, unlike the flag and category dialogs. Null is stored as an empty string, so
        /// the getter returns "" rather than null.
        /// </summary>
        public string WordText { get { return wordText.Text; } set { wordText.Text = value ?? ""; } }
    }
}
