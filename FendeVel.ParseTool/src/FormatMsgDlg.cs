/*
 * Builds a fixed-size dialog that asks a question with three buttons. The caller sets WindowTitle
 * and MessageText and calls ShowDialog, which returns Yes, No or Cancel from the DialogResult of
 * the button pressed. PersistSelection then gives the state of the remember box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks whether a file may be converted to the new format: Yes, No or Cancel, and whether the
    /// answer is to be remembered.
    /// </summary>
    public class FormatMsgDlg : Form
    {
        private Label messageLabel;
        private CheckBox persistCheck;

        public FormatMsgDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 150);
            messageLabel = new Label { Location = new Point(12, 12), Size = new Size(396, 64) };
            persistCheck = new CheckBox { Text = "&Remember my answer", Location = new Point(12, 80), AutoSize = true };
            Button yesButton = new Button { Text = "&Yes", Location = new Point(170, 115), DialogResult = DialogResult.Yes };
            Button noButton = new Button { Text = "&No", Location = new Point(250, 115), DialogResult = DialogResult.No };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(330, 115), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { messageLabel, persistCheck, yesButton, noButton, cancelButton });
            // Enter picks Yes and Escape picks Cancel; No is reached only by its click or its &N
            // access key.
            AcceptButton = yesButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Maps straight onto the form's caption, which the constructor leaves unset.
        /// </summary>
        public string WindowTitle { get { return Text; } set { Text = value; } }
        public string MessageText { get { return messageLabel.Text; } set { messageLabel.Text = value; } }
        /// <summary>
        /// Read after ShowDialog returns; the box starts unchecked unless the caller sets it.
        /// </summary>
        public bool PersistSelection { get { return persistCheck.Checked; } set { persistCheck.Checked = value; } }
    }
}
