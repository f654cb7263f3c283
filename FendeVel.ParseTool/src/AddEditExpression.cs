/*
 * Dialog holding a regular expression, its substitution and its notes. OK is refused until
 * CheckExpression accepts the expression; the substitution and notes are taken as typed. The
 * caller sets the three properties before showing the dialog and reads them back after OK; null is
 * stored as an empty string.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Adds or edits a regexlib expression: the regular expression, its substitution and notes.
    /// The expression must be a valid regular expression.
    /// </summary>
    public class AddEditExpression : Form
    {
        private BlueFusionEdit blueFusionHelper;
        private TextBox regexText;
        private TextBox substText;
        private TextBox notesText;

        public AddEditExpression()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 150);
            regexText = new TextBox { Location = new Point(110, 10), Width = 300 };
            substText = new TextBox { Location = new Point(110, 42), Width = 300 };
            notesText = new TextBox { Location = new Point(110, 74), Width = 300 };
            Button okButton = new Button { Text = "OK", Location = new Point(254, 112), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(335, 112), DialogResult = DialogResult.Cancel };
            // OK has already set the form's DialogResult before this handler runs; setting None
            // cancels the close so the user can correct the pattern.
            okButton.Click += delegate
            {
                string err = CheckExpression(RegularExpression);
                if (err != null)
                {
                    MessageBox.Show(err, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                }
            };
            Controls.AddRange(new Control[] {
                new Label { Text = "&Expression:", Location = new Point(12, 14), AutoSize = true }, regexText,
                new Label { Text = "&Substitution:", Location = new Point(12, 46), AutoSize = true }, substText,
                new Label { Text = "&Notes:", Location = new Point(12, 78), AutoSize = true }, notesText,
                okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public BlueFusionEdit BlueFusion { set { blueFusionHelper = value; } }
        /// <summary>
        /// Not trimmed: leading or trailing spaces stay part of the pattern.
        /// </summary>
        public string RegularExpression { get { return regexText.Text; } set { regexText.Text = value ?? ""; } }
        public string Substitution { get { return substText.Text; } set { substText.Text = value ?? ""; } }
        public string Notes { get { return notesText.Text; } set { notesText.Text = value ?? ""; } }

        /// <summary>Null when the expression can be used, else why not.</summary>
        public static string CheckExpression(string expression)
        {
            // Only empty text is refused here; a pattern made of spaces gets through as a valid
            // regex.
            if (expression.Length == 0)
                return "Please enter a regular expression";
            try
            {
                // The Regex is built only so its constructor checks the pattern. An unbalanced
                // pattern such as "(abc" throws ArgumentException, and that message is shown to
                // the user.
                new Regex(expression);
            }
            catch (ArgumentException ex)
            {
                return "Invalid regular expression:\n\n" + ex.Message;
            }
            // Null means the expression is accepted; callers test for null, not for an empty
            // string.
            return null;
        }
    }
}
