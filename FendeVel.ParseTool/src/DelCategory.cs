/*
 * A confirmation dialog shown before a category is deleted. Yes and No close it with
 * DialogResult.Yes or DialogResult.No, and the caller acts on that result. The caller sets Abbrev
 * and GrammarEdit first. This form uses them only to open a RuleList form listing the rules that
 * use that abbreviation. The control box is hidden, so the buttons, Enter and Escape are the
 * visible ways to answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Form to ask a yes/no question before deleting a category from the tool.
    /// </summary>
    public class DelCategory : Form
    {
        /// <summary>
        /// Not read here except to pass on to RuleList.
        /// </summary>
        private string abbrev;
        private GrammarEditor gmrEdit;

        private IContainer components;
        private PictureBox questionMarkPic;
        private Label delCategoryLabel;
        private Button yesButton;
        private Button noButton;
        private Button ruleListButton;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DelCategory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Abbreviation of the category solicited for deletion.
        /// </summary>
        public string Abbrev
        {
            set { abbrev = value; }
        }

        /// <summary>
        /// Helper object to the grammar edit.
        /// </summary>
        public GrammarEditor GrammarEdit
        {
            set { gmrEdit = value; }
        }

        private void DelCategory_Load(object sender, EventArgs e)
        {
            // Pop up the important "Question Mark" image in the form!
            questionMarkPic.Image = SystemIcons.Question.ToBitmap();
        }

        /// <summary>
        /// This button has no DialogResult, so the confirmation stays open after the rule list
        /// closes, and the user still has to answer Yes or No.
        /// </summary>
        private void ruleListButton_Click(object sender, EventArgs e)
        {
            // Create a form that will call into GrammarEdit to find out which rules are affected by the deletion of the category
            RuleList ruleListForm = new RuleList();
            ruleListForm.Abbrev = abbrev;
            ruleListForm.GrammarEdit = gmrEdit;
            // Blocks until the rule list is closed.
            ruleListForm.ShowDialog();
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
            this.questionMarkPic = new PictureBox();
            this.delCategoryLabel = new Label();
            this.yesButton = new Button();
            this.noButton = new Button();
            this.ruleListButton = new Button();
            ((ISupportInitialize)(this.questionMarkPic)).BeginInit();
            this.SuspendLayout();
            // 
            // questionMarkPic
            // 
            this.questionMarkPic.Location = new Point(12, 12);
            this.questionMarkPic.Name = "questionMarkPic";
            this.questionMarkPic.Size = new Size(48, 44);
            this.questionMarkPic.TabIndex = 0;
            this.questionMarkPic.TabStop = false;
            // 
            // delCategoryLabel
            // 
            this.delCategoryLabel.Location = new Point(66, 12);
            this.delCategoryLabel.Name = "delCategoryLabel";
            this.delCategoryLabel.Size = new Size(385, 51);
            this.delCategoryLabel.TabIndex = 1;
            this.delCategoryLabel.Text = "This category is part of one or more grammar rules (click on the Rule List button to see a list of affected rules). Deleting the category may invalidate those rules. Continue anyway?";
            // 
            // yesButton
            // 
            this.yesButton.DialogResult = DialogResult.Yes;
            this.yesButton.Location = new Point(153, 78);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new Size(75, 23);
            this.yesButton.TabIndex = 2;
            this.yesButton.Text = "Yes";
            this.yesButton.UseVisualStyleBackColor = true;
            // 
            // noButton
            // 
            this.noButton.DialogResult = DialogResult.No;
            this.noButton.Location = new Point(234, 78);
            this.noButton.Name = "noButton";
            this.noButton.Size = new Size(75, 23);
            this.noButton.TabIndex = 3;
            this.noButton.Text = "No";
            this.noButton.UseVisualStyleBackColor = true;
            // 
            // ruleListButton
            // 
            this.ruleListButton.Location = new Point(376, 78);
            this.ruleListButton.Name = "ruleListButton";
            this.ruleListButton.Size = new Size(75, 23);
            this.ruleListButton.TabIndex = 4;
            this.ruleListButton.Text = "&Rule List...";
            this.ruleListButton.UseVisualStyleBackColor = true;
            this.ruleListButton.Click += new EventHandler(this.ruleListButton_Click);
            // 
            // DelCategory
            // 
            this.AcceptButton = this.yesButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.noButton;
            this.ClientSize = new Size(463, 113);
            this.ControlBox = false;
            this.Controls.Add(this.ruleListButton);
            this.Controls.Add(this.noButton);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.delCategoryLabel);
            this.Controls.Add(this.questionMarkPic);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DelCategory";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Rule Dependency";
            this.Load += new EventHandler(this.DelCategory_Load);
            ((ISupportInitialize)(this.questionMarkPic)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
