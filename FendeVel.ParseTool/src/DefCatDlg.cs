/*
 * Dialog that picks one of the grammar editor's categories and one of five likelihoods, whose
 * display names come from the BlueFusion helper. The caller must set BlueFusion and GrammarEditor
 * before showing it, because Load reads both, and may preselect through Abbreviation and
 * Likelihood. After OK those two properties hold the choice; after Cancel they keep what the
 * caller set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Picks a default category of the definition (one of the grammar's categories) and its
    /// likelihood.
    /// </summary>
    public class DefCatDlg : Form
    {
        private BlueFusionEdit blueFusionHelper;
        private GrammarEditor grammarEdit;
        private ComboBox categoryBox;
        private ComboBox likelihoodBox;
        private string abbreviation = "";
        /// <summary>
        /// Defaults to Medium (50), so the list opens on Medium when the caller sets nothing.
        /// </summary>
        private int likelihood = (int)CategoryLikelihood.Medium;

        public DefCatDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 115);
            categoryBox = new ComboBox { Location = new Point(100, 10), Width = 230, DropDownStyle = ComboBoxStyle.DropDownList };
            likelihoodBox = new ComboBox { Location = new Point(100, 42), Width = 230, DropDownStyle = ComboBoxStyle.DropDownList };
            Button okButton = new Button { Text = "OK", Location = new Point(174, 80), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(255, 80), DialogResult = DialogResult.Cancel };
            okButton.Click += delegate
            {
                // Both lists must have a selection. The properties are written only after this
                // check passes, so a refused OK changes nothing.
                if (categoryBox.SelectedIndex == -1 || likelihoodBox.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select a category and a likelihood", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                    return;
                }
                abbreviation = categoryBox.SelectedItem.ToString();
                // The likelihood is read back from the chosen item, which Load built from one of
                // the five CategoryLikelihood values.
                likelihood = (int)((PriorityInfo)likelihoodBox.SelectedItem).Priority;
            };
            Controls.AddRange(new Control[] {
                new Label { Text = "&Category:", Location = new Point(12, 14), AutoSize = true }, categoryBox,
                new Label { Text = "&Likelihood:", Location = new Point(12, 46), AutoSize = true }, likelihoodBox,
                okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Load += DefCatDlg_Load;
        }

        public BlueFusionEdit BlueFusion { set { blueFusionHelper = value; } }
        public GrammarEditor GrammarEditor { set { grammarEdit = value; } }
        public string Abbreviation { get { return abbreviation; } set { abbreviation = value ?? ""; } }
        public int Likelihood { get { return likelihood; } set { likelihood = value; } }

        private void DefCatDlg_Load(object sender, EventArgs e)
        {
            categoryBox.Items.Clear();
            foreach (string cat in grammarEdit.Categories)
                categoryBox.Items.Add(cat);
            // An abbreviation that isn't among the categories gives -1, which leaves nothing
            // selected. FindStringExact ignores case.
            categoryBox.SelectedIndex = categoryBox.FindStringExact(abbreviation);

            likelihoodBox.Items.Clear();
            foreach (CategoryLikelihood l in new CategoryLikelihood[] { CategoryLikelihood.VeryLow, CategoryLikelihood.Low, CategoryLikelihood.Medium, CategoryLikelihood.High, CategoryLikelihood.VeryHigh })
            {
                int index = likelihoodBox.Items.Add(new PriorityInfo(l, blueFusionHelper.GetVocabularyLikelihood((int)l)));
                // A stored likelihood that matches none of the five, such as 40, leaves nothing
                // selected, so OK then asks the user to choose.
                if ((int)l == likelihood)
                    likelihoodBox.SelectedIndex = index;
            }
        }
    }
}
