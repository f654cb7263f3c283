using System;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// First page of the new-definition wizard: the abbreviation and name of the derived category
    /// that the new definition builds (its sought category).
    /// </summary>
    public class WizardStartPage : UserControl, IPropertyPage
    {
        private TextBox abbrevText;
        private TextBox nameText;

        public WizardStartPage()
        {
            Label intro = new Label
            {
                Text = "This wizard creates a new parse definition from sample data. Enter the category that the definition builds from the words of each value.",
                Location = new Point(12, 12), Size = new Size(520, 48)
            };
            Label abbrevLabel = new Label { Text = "Category &abbreviation:", Location = new Point(12, 76), AutoSize = true };
            // Typed letters are turned to upper case, so the reserved check below only has to
            // compare with "NUM".
            abbrevText = new TextBox { Location = new Point(170, 72), Width = 120, CharacterCasing = CharacterCasing.Upper };
            Label nameLabel = new Label { Text = "Category &name:", Location = new Point(12, 108), AutoSize = true };
            nameText = new TextBox { Location = new Point(170, 104), Width = 300 };
            Controls.AddRange(new Control[] { intro, abbrevLabel, abbrevText, nameLabel, nameText });
        }

        public BlueFusionEdit BlueFusion { set { } }
        /// <summary>
        /// The getters trim, so surrounding spaces never reach CheckCategory or the caller. The
        /// setters store the text as given.
        /// </summary>
        public string CategoryAbbrev { get { return abbrevText.Text.Trim(); } set { abbrevText.Text = value; } }
        public string CategoryName { get { return nameText.Text.Trim(); } set { nameText.Text = value; } }

        /// <summary>Null when the abbreviation and name can be used, else why not.</summary>
        public string CheckCategory()
        {
            if (CategoryAbbrev.Length == 0)
                return "Please enter a category abbreviation";
            // This is an exact, case-sensitive match after trimming.
            if (CategoryAbbrev == "NUM")
                return "NUM is a reserved category";
            if (CategoryName.Length == 0)
                return "Please enter a category name";
            return null;
        }

        public void OnSetActive()
        {
        }

        public int OnWizardNext()
        {
            // On failure the reason is shown before returning 0. Only a passing check returns 1.
            string err = CheckCategory();
            if (err != null)
            {
                MessageBox.Show(err, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 0;
            }
            return 1;
        }

        public int OnWizardBack()
        {
            // Always 0; this is the first page of the wizard.
            return 0;
        }

        public bool OnWizardFinish()
        {
            // Applies the same check as Next, but shows no message.
            return CheckCategory() == null;
        }
    }
}
