/*
 * Builds a dialog that asks for a library file's name and long description. The caller fills
 * ExistingNames before ShowDialog. On OK, the click handler runs CheckName on the trimmed name,
 * then compares it with each existing name and asks before an overwrite. Any rejection keeps the
 * dialog open with DialogResult None, and the caller reads ItemName and LongDescription
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks for the item name and long description of a new library file. The name must be a
    /// valid file name; a name the vault already holds is overwritten only after the user agrees.
    /// </summary>
    public class NewLibraryFileDlg : Form
    {
        private TextBox nameText;
        private TextBox descText;
        private Button okButton;
        private Button cancelButton;

        public NewLibraryFileDlg()
        {
            Text = "Save Library As";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 130);
            Label nameLabel = new Label { Text = "&Name:", Location = new Point(10, 14), AutoSize = true };
            nameText = new TextBox { Location = new Point(100, 10), Width = 250 };
            Label descLabel = new Label { Text = "&Description:", Location = new Point(10, 46), AutoSize = true };
            descText = new TextBox { Location = new Point(100, 42), Width = 250 };
            okButton = new Button { Text = "OK", Location = new Point(194, 90), DialogResult = DialogResult.OK };
            cancelButton = new Button { Text = "Cancel", Location = new Point(275, 90), DialogResult = DialogResult.Cancel };
            okButton.Click += okButton_Click;
            Controls.AddRange(new Control[] { nameLabel, nameText, descLabel, descText, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // Starts empty so the overwrite check has nothing to compare when the caller sets no
            // list.
            ExistingNames = new List<string>();
        }

        /// <summary>
        /// Trimmed on read, so " lex " is checked and returned as lex; null is stored as an empty
        /// string.
        /// </summary>
        public string ItemName { get { return nameText.Text.Trim(); } set { nameText.Text = value ?? ""; } }
        public string LongDescription { get { return descText.Text; } set { descText.Text = value ?? ""; } }
        public List<string> ExistingNames { get; set; }

        /// <summary>Null when the name can be used, else why not.</summary>
        public static string CheckName(string name)
        {
            if (name.Length == 0)
                return "Please enter a name";
            // Rejects any character the platform forbids in file names, plus the backslash tested
            // on its own. For example, "a/b" and "a\b" both fail, while "my lib" passes.
            if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || name.IndexOf('\\') >= 0)
                return "The name may not contain any of these characters: \\ / : * ? \" < > |";
            // Null marks an acceptable name; the click handler tests for it.
            return null;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string err = CheckName(ItemName);
            if (err != null)
            {
                MessageBox.Show(err, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            foreach (string existing in ExistingNames)
            {
                // The match ignores case, so Lex matches lex. Answering No keeps the dialog open,
                // while Yes lets the loop go on and lets OK close the dialog.
                if (String.Equals(existing, ItemName, StringComparison.OrdinalIgnoreCase)
                    && MessageBox.Show("'" + ItemName + "' already exists. Overwrite it?", Properties.Resources.AppTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }
        }
    }
}
