/*
 * Builds a fixed-size Find dialog whose controls are read and written through the public
 * properties. A caller sets the starting choices, calls ShowDialog and, after OK, reads the same
 * properties back. The OK button stays disabled while the search box is empty. The match-case box
 * is hidden until AllowMatchCase turns it on, and UseUserFont can switch the search box to the
 * user's data font.
 */
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks for the text to find and how to match it.
    /// </summary>
    public class FindStringDlg : Form
    {
        private TextBox searchText;
        private CheckBox matchCaseCheck;
        private CheckBox wholeWordCheck;
        private CheckBox fromTopCheck;
        private Button okButton;

        public FindStringDlg()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 130);
            searchText = new TextBox { Location = new Point(80, 10), Width = 290 };
            // Starts hidden. A hidden box still keeps its Checked state, so MatchCase returns
            // whatever was last set even while the user can't see the box.
            matchCaseCheck = new CheckBox { Text = "Match &case", Location = new Point(12, 44), AutoSize = true, Visible = false };
            wholeWordCheck = new CheckBox { Text = "Match &whole word only", Location = new Point(12, 66), AutoSize = true };
            fromTopCheck = new CheckBox { Text = "Search from &top", Location = new Point(12, 88), AutoSize = true };
            okButton = new Button { Text = "OK", Location = new Point(214, 95), DialogResult = DialogResult.OK, Enabled = false };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(295, 95), DialogResult = DialogResult.Cancel };
            // TextChanged also fires when SearchText is set from code, so a non-empty starting
            // text enables OK at once; clearing the box disables it again.
            searchText.TextChanged += delegate { okButton.Enabled = searchText.Text.Length > 0; };
            Controls.AddRange(new Control[] { new Label { Text = "Fi&nd what:", Location = new Point(12, 14), AutoSize = true },
                searchText, matchCaseCheck, wholeWordCheck, fromTopCheck, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Null is stored as an empty string, which leaves OK disabled.
        /// </summary>
        public string SearchText { get { return searchText.Text; } set { searchText.Text = value ?? ""; } }
        public bool MatchCase { get { return matchCaseCheck.Checked; } set { matchCaseCheck.Checked = value; } }
        public bool WholeWordOnly { get { return wholeWordCheck.Checked; } set { wholeWordCheck.Checked = value; } }
        public bool SearchFromTop { get { return fromTopCheck.Checked; } set { fromTopCheck.Checked = value; } }
        /// <summary>Shows the match-case choice, which only some lists offer.</summary>
        public bool AllowMatchCase { get { return matchCaseCheck.Visible; } set { matchCaseCheck.Visible = value; } }

        /// <summary>Shows the search text in the data font the user chose.</summary>
        public bool UseUserFont
        {
            set
            {
                // Only true has an effect; false keeps whatever font the box already has.
                if (value)
                    searchText.Font = DFRegistryAccess.GetDataFont();
            }
        }
    }
}
