/*
 * A dialog for choosing one category from a list the caller supplies. Before showing it, the
 * caller adds entries to Categories and may set SelectedCategory; Load copies the list into the
 * drop-down once and preselects the entry that matches SelectedCategory. OK stays disabled until
 * an item is selected. Clicking OK copies the chosen text back into SelectedCategory, which the
 * caller reads after the dialog returns DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Form used to add or edit a rule category.
    /// </summary>
    public class AddRuleCategory : Form
    {
        private IContainer components;
        private Label categoryLabel;
        private ComboBox categoryDropList;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Starts empty, so Load skips preselection. After OK it holds the chosen category.
        /// </summary>
        string selectedCategory = "";
        /// <summary>
        /// Copied into the drop-down only once, in Load, so entries added after the form loads
        /// never appear.
        /// </summary>
        List<string> categories = new List<string>();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddRuleCategory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set title.
        /// </summary>
        public string Title
        {
            set { this.Text = value; }
        }

        /// <summary>
        /// Get/set the selected category.
        /// </summary>
        public string SelectedCategory
        {
            get { return selectedCategory; }
            set { selectedCategory = value; }
        }

        /// <summary>
        /// Get the list of existing categories (not including the current category).
        /// </summary>
        public List<string> Categories
        {
            // Returns the live list rather than a copy, so the caller fills it by adding to the
            // returned object.
            get { return categories; }
        }

        /// <summary>
        /// Runs once when the form first loads, so Categories and SelectedCategory must be set
        /// before the form is shown.
        /// </summary>
        private void AddRuleCategory_Load(object sender, EventArgs e)
        {
            // populate the selection list with categories
            foreach (string category in categories)
            {
                categoryDropList.Items.Add(category);
            }
            // highlight the category in the list.
            if (selectedCategory.Length > 0)
            {
                // Returns -1 when no item's whole text matches. For example, a selected category
                // that is missing from the list leaves nothing selected, and OK stays disabled.
                int foundIndex = categoryDropList.FindStringExact(selectedCategory);
                if (foundIndex != -1)
                {
                    categoryDropList.SelectedIndex = foundIndex;
                }
            }
            // set the state of the ok button
            SetButtonState();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // With DropDownList style, Text is the selected item's text. OK's DialogResult closes
            // the dialog after this handler runs.
            selectedCategory = categoryDropList.Text;
        }

        private void categoryDropList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonState();
        }

        private void AddRuleCategory_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            global::FendeVel.Platform.DFHelpers.DisplayHelp(this.Handle, "dfU_Cstm_PDQE_13000.html");
        }

        /// <summary>
        /// Called on load and on every selection change, so OK cannot return while nothing is
        /// selected.
        /// </summary>
        private void SetButtonState()
        {
            // This function only handles the setting of state (on/off) of the okButton.
            if (categoryDropList.SelectedIndex == -1)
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
            this.categoryDropList.Size = new Size(240, 21);
            this.categoryDropList.TabIndex = 1;
            this.categoryDropList.SelectedIndexChanged += new EventHandler(this.categoryDropList_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(55, 73);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(136, 73);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AddRuleCategory
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(267, 108);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.categoryDropList);
            this.Controls.Add(this.categoryLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRuleCategory";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add/Edit Rule Category";
            this.HelpRequested += new HelpEventHandler(this.AddRuleCategory_HelpRequested);
            this.Load += new EventHandler(this.AddRuleCategory_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
