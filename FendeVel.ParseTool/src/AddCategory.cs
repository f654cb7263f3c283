/*
 * Dialog that collects a category abbreviation and a name, and, when adding, whether the category
 * is basic or derived; it checks them before letting OK close it. The caller fills Categories with
 * the abbreviations already in use and sets AbbrevText. The first abbreviation set is remembered,
 * so in edit mode keeping it doesn't count as a duplicate. AllowBasic, AllowDerived and
 * CategoryType steer the radio buttons, and CategoryType reads back 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Adds a grammar category (basic or derived) or, in edit mode, changes its abbreviation and
    /// name. The abbreviation must be new.
    /// </summary>
    public class AddCategory : Form
    {
        /// <summary>
        /// Keyed by abbreviation; only the keys are read here, for the duplicate check. The caller
        /// fills it through Categories.
        /// </summary>
        private Dictionary<string, int> categories = new Dictionary<string, int>();
        private TextBox abbrevText;
        private TextBox nameText;
        private RadioButton basicRadio;
        private RadioButton derivedRadio;
        private bool editMode;
        /// <summary>
        /// Set by the first AbbrevText assignment only; later assignments don't move it.
        /// </summary>
        private string originalAbbrev;

        public AddCategory()
        {
            Text = "Add Category";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 150);
            abbrevText = new TextBox { Location = new Point(100, 10), Width = 120, CharacterCasing = CharacterCasing.Upper };
            nameText = new TextBox { Location = new Point(100, 42), Width = 270 };
            basicRadio = new RadioButton { Text = "&Basic category", Location = new Point(12, 76), AutoSize = true, Checked = true };
            derivedRadio = new RadioButton { Text = "&Derived category", Location = new Point(180, 76), AutoSize = true };
            Button okButton = new Button { Text = "OK", Location = new Point(214, 114), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(295, 114), DialogResult = DialogResult.Cancel };
            // The OK button has already put OK into the form's DialogResult when Click runs, so
            // resetting it to None keeps the dialog open after the warning.
            okButton.Click += delegate
            {
                string err = CheckCategory();
                if (err != null)
                {
                    MessageBox.Show(err, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                }
            };
            Controls.AddRange(new Control[] {
                new Label { Text = "&Abbreviation:", Location = new Point(12, 14), AutoSize = true }, abbrevText,
                new Label { Text = "&Name:", Location = new Point(12, 46), AutoSize = true }, nameText,
                basicRadio, derivedRadio, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public BlueFusionEdit BlueFusion { set { } }
        /// <summary>The categories that exist already.</summary>
        public Dictionary<string, int> Categories { get { return categories; } }
        /// <summary>
        /// Turning one type off checks the other, so the checked radio is an enabled one unless
        /// both are turned off.
        /// </summary>
        public bool AllowBasic { get { return basicRadio.Enabled; } set { basicRadio.Enabled = value; if (!value) derivedRadio.Checked = true; } }
        public bool AllowDerived { get { return derivedRadio.Enabled; } set { derivedRadio.Enabled = value; if (!value) basicRadio.Checked = true; } }
        /// <summary>0 for a basic category, 1 for a derived one.</summary>
        public int CategoryType
        {
            get { return derivedRadio.Checked ? 1 : 0; }
            set
            {
                // A value other than 0 or 1, or a type whose radio is disabled, leaves the
                // selection as it is.
                if (value == 0 && basicRadio.Enabled)
                    basicRadio.Checked = true;
                else if (value == 1 && derivedRadio.Enabled)
                    derivedRadio.Checked = true;
            }
        }
        /// <summary>
        /// The value is read back trimmed, so the remembered original is trimmed too: " NN " is
        /// stored as "NN".
        /// </summary>
        public string AbbrevText { get { return abbrevText.Text.Trim(); } set { abbrevText.Text = value ?? ""; if (originalAbbrev == null) originalAbbrev = AbbrevText; } }
        public string NameText { get { return nameText.Text.Trim(); } set { nameText.Text = value ?? ""; } }

        /// <summary>Edit mode changes an existing category: its type can't change.</summary>
        public bool EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                Text = value ? "Edit Category" : "Add Category";
                // The type radios are hidden rather than disabled, so CategoryType still reports
                // the type that was set before.
                basicRadio.Visible = derivedRadio.Visible = !value;
            }
        }

        /// <summary>Null when the abbreviation and name can be used, else why not.</summary>
        public string CheckCategory()
        {
            if (AbbrevText.Length == 0)
                return "Please enter an abbreviation";
            if (NameText.Length == 0)
                return "Please enter a name";
            // This is an ordinal, case-sensitive match. Editing "NN" and keeping "NN" passes even
            // though "NN" is in Categories, while renaming it to an existing "VB" fails.
            bool unchanged = editMode && String.Equals(AbbrevText, originalAbbrev, StringComparison.Ordinal);
            if (!unchanged && categories.ContainsKey(AbbrevText))
                return "The category " + AbbrevText + " already exists";
            return null;
        }
    }
}
