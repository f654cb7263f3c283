/*
 * A dialog for picking a word category and its likelihood. The caller must set GrammarEdit and
 * BlueFusion before showing it, and may set Abbrev and Likelihood to preselect entries. Load fills
 * the category list with the grammar editor's display text for each basic category, and fills the
 * likelihood list with five PriorityInfo items built from BlueFusion values. OK is enabled only
 * when both lists have a selection. Clicking it turns the chosen display text back into an
 * abbreviation and reads the enum from the chosen PriorityInfo, storing both in Abbrev and
 * Likelihood.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Form used to add or edit a category and likelihood pair.
    /// </summary>
    public class AddWordCategory : Form
    {
        private string abbrev;
        private CategoryLikelihood likelihood;
        /// <summary>
        /// Used by both Load and the OK handler. If it is not set before the form loads, Load
        /// throws a NullReferenceException.
        /// </summary>
        private GrammarEditor grammarEdit;
        /// <summary>
        /// Queried only in Load, to get the values shown in the likelihood entries.
        /// </summary>
        private FendeVel.Platform.BlueFusionEdit blueFusionHelper;

        private IContainer components;
        private Label categoryLabel;
        private ComboBox categoryDropList;
        private Label likelihoodLabel;
        private ComboBox likelihoodDropList;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddWordCategory()
        {
            InitializeComponent();
            abbrev = "";
            // Unknown has no entry in the likelihood list, so with this default nothing is
            // preselected there.
            likelihood = CategoryLikelihood.Unknown;
        }

        /// <summary>
        /// Set title.
        /// </summary>
        public string Title
        {
            set { this.Text = value; }
        }

        /// <summary>
        /// Get/set the selected abbreviation.
        /// </summary>
        public string Abbrev
        {
            get { return abbrev; }
            set { abbrev = value; }
        }

        /// <summary>
        /// Get/set the selected likelihood.
        /// </summary>
        public CategoryLikelihood Likelihood
        {
            get { return likelihood; }
            set { likelihood = value; }
        }

        /// <summary>
        /// Helper object to grammar edit.
        /// </summary>
        public GrammarEditor GrammarEdit
        {
            set { grammarEdit = value; }
        }

        /// <summary>
        /// Helper object to blue fusion.
        /// </summary>
        public FendeVel.Platform.BlueFusionEdit BlueFusion
        {
            set { blueFusionHelper = value; }
        }

        private void AddWordCategory_Load(object sender, EventArgs e)
        {
            // enter the possible category names into the drop list.
            int index2Select = -1;
            // Each item's display text comes from BuildCategoryAndDescription, so the match below
            // compares the raw abbreviation, not the item text.
            foreach (string cat in grammarEdit.BasicCategories)
            {
                int pos = categoryDropList.Items.Add(grammarEdit.BuildCategoryAndDescription(cat));
                // look for this category in the drop list and record its position.
                if (cat == abbrev)
                {
                    // Items.Add returns the new item's index. This list is not sorted, so the
                    // index stays valid. If several categories equal abbrev, the last one wins.
                    index2Select = pos;
                }
            }
            // highlight the category in the list.
            if (index2Select != -1)
            {
                categoryDropList.SelectedIndex = index2Select;
            }

            // Get the actual values behind the likelihood enum ...
            // and populate the drop list
            likelihoodDropList.Items.Add(new PriorityInfo(CategoryLikelihood.VeryLow,
                                                blueFusionHelper.GetVocabularyLikelihood(10)));
            // The levels step from 10 to 90 by 20. The order of these five adds fixes the indexes
            // 0 to 4 that the switch below relies on.
            likelihoodDropList.Items.Add(new PriorityInfo(CategoryLikelihood.Low,
                                                blueFusionHelper.GetVocabularyLikelihood(30)));
            likelihoodDropList.Items.Add(new PriorityInfo(CategoryLikelihood.Medium,
                                                blueFusionHelper.GetVocabularyLikelihood(50)));
            likelihoodDropList.Items.Add(new PriorityInfo(CategoryLikelihood.High,
                                                blueFusionHelper.GetVocabularyLikelihood(70)));
            likelihoodDropList.Items.Add(new PriorityInfo(CategoryLikelihood.VeryHigh,
                                                blueFusionHelper.GetVocabularyLikelihood(90)));

            // Maps the enum to the index of its entry added above. Unknown, or any value without a
            // case, leaves nothing selected, so OK stays disabled until the user picks a level.
            switch (likelihood)
            {
                case CategoryLikelihood.VeryLow:
                    likelihoodDropList.SelectedIndex = 0;
                    break;
                case CategoryLikelihood.Low:
                    likelihoodDropList.SelectedIndex = 1;
                    break;
                case CategoryLikelihood.Medium:
                    likelihoodDropList.SelectedIndex = 2;
                    break;
                case CategoryLikelihood.High:
                    likelihoodDropList.SelectedIndex = 3;
                    break;
                case CategoryLikelihood.VeryHigh:
                    likelihoodDropList.SelectedIndex = 4;
                    break;
            }
            SetButtonState();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string description;
            // SelectedItem is non-null here because OK is enabled only with a selection. The
            // displayed text is split back into its parts: the abbreviation is written straight
            // into abbrev, and the description is discarded.
            grammarEdit.ParseCategoryAndDescription(categoryDropList.SelectedItem.ToString(), out abbrev, out description);
            // The cast holds because every item in the likelihood list is a PriorityInfo.
            PriorityInfo likelihoodItem = (PriorityInfo) likelihoodDropList.SelectedItem;
            likelihood = likelihoodItem.Priority;
        }

        private void AddWordCategory_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            global::FendeVel.Platform.DFHelpers.DisplayHelp(this.Handle, "dfU_Cstm_PDQE_13000.html");
        }

        private void categoryDropList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonState();
        }

        private void likelihoodDropList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonState();
        }

        /// <summary>
        /// OK requires a selection in both lists, so neither result can be left unset.
        /// </summary>
        private void SetButtonState()
        {
            // This function only handles the setting of state (on/off) of the okButton.
            if (categoryDropList.SelectedIndex == -1 ||
                  likelihoodDropList.SelectedIndex == -1)
            {
                okButton.Enabled = false;
            }
            else
            {
                okButton.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.categoryLabel = new Label();
            this.categoryDropList = new ComboBox();
            this.likelihoodLabel = new Label();
            this.likelihoodDropList = new ComboBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // categoryLabel
            // 
            this.categoryLabel.AutoSize = true;
            this.categoryLabel.Location = new Point(12, 9);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new Size(52, 13);
            this.categoryLabel.TabIndex = 0;
            this.categoryLabel.Text = "&Category:";
            // 
            // categoryDropList
            // 
            this.categoryDropList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.categoryDropList.FormattingEnabled = true;
            this.categoryDropList.Location = new Point(15, 25);
            this.categoryDropList.Name = "categoryDropList";
            this.categoryDropList.Size = new Size(265, 21);
            this.categoryDropList.TabIndex = 1;
            this.categoryDropList.SelectedIndexChanged += new EventHandler(this.categoryDropList_SelectedIndexChanged);
            // 
            // likelihoodLabel
            // 
            this.likelihoodLabel.AutoSize = true;
            this.likelihoodLabel.Location = new Point(12, 58);
            this.likelihoodLabel.Name = "likelihoodLabel";
            this.likelihoodLabel.Size = new Size(58, 13);
            this.likelihoodLabel.TabIndex = 2;
            this.likelihoodLabel.Text = "&Likelihood:";
            // 
            // likelihoodDropList
            // 
            this.likelihoodDropList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.likelihoodDropList.FormattingEnabled = true;
            this.likelihoodDropList.Location = new Point(15, 74);
            this.likelihoodDropList.Name = "likelihoodDropList";
            this.likelihoodDropList.Size = new Size(265, 21);
            this.likelihoodDropList.TabIndex = 3;
            this.likelihoodDropList.SelectedIndexChanged += new EventHandler(this.likelihoodDropList_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(68, 125);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(149, 125);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AddWordCategory
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(292, 160);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.likelihoodDropList);
            this.Controls.Add(this.likelihoodLabel);
            this.Controls.Add(this.categoryDropList);
            this.Controls.Add(this.categoryLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddWordCategory";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add/Edit Word Category";
            this.HelpRequested += new HelpEventHandler(this.AddWordCategory_HelpRequested);
            this.Load += new EventHandler(this.AddWordCategory_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
