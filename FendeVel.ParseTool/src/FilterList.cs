/*
 * A dialog for choosing a category to filter by, or "(None)" to turn filtering off. The caller
 * sets GrammarEdit and may set FilterText to an abbreviation to preselect it. Load lists "(None)"
 * plus each basic category's display text from the grammar editor. On OK, FilterText becomes empty
 * when the first item is chosen, or the parsed abbreviation otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    public class FilterList : Form
    {
        private GrammarEditor grammarEdit;
        private FendeVel.Platform.BlueFusionEdit blueFusionHelper;

        private IContainer components;
        private Label filterLabel;
        private ComboBox filterDropList;
        private Button okButton;
        private Button cancelButton;

        private string filterText = "";

        public FilterList()
        {
            InitializeComponent();
        }

        public string FilterText
        {
            get { return filterText; }
            set { filterText = value; }
        }

        public GrammarEditor GrammarEdit
        {
            set { grammarEdit = value; }
        }

        public FendeVel.Platform.BlueFusionEdit BlueFusion
        {
            set { blueFusionHelper = value; }
        }

        private void FilterList_Load(object sender, EventArgs e)
        {
            // populate the selection list with basic token types
            object item2Select = null;
            // The list is Sorted, so an item's position follows sort order, not the order it was
            // added.
            filterDropList.Items.Add("(None)");
            foreach (string cat in grammarEdit.BasicCategories)
            {
                 // With Sorted set, the returned index is where the item lands now, and later adds
                 // can shift it. That is why the item object is kept instead of pos.
                 int pos = filterDropList.Items.Add(grammarEdit.BuildCategoryAndDescription(cat));
                // look for this item in the list and record it.
                if (cat == filterText)
                {
                    item2Select = filterDropList.Items[pos];
                }
            }
            // If FilterText is empty or matches no category, nothing is selected, not even
            // "(None)", and OK stays disabled until the user picks.
            if (item2Select != null)
            {
                // highlight the item in the list.
                filterDropList.SelectedItem = item2Select;
            }

            // set the state of the ok button
            SetButtonState();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Index 0 is taken to be the "(None)" entry, which clears the filter to an empty
            // string.
            if (filterDropList.SelectedIndex == 0)
            {
                filterText = "";
                return;
            }
            string description;
            // The abbreviation is parsed straight into filterText, and the description is
            // discarded.
            grammarEdit.ParseCategoryAndDescription(filterDropList.SelectedItem.ToString(), out filterText, out description);
        }

        private void filterDropList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonState();
        }

        /// <summary>
        /// Called on load and on every selection change, so OK is enabled only while an item is
        /// selected.
        /// </summary>
        private void SetButtonState()
        {
            // This function only handles the setting of state (on/off) of the okButton.
            if (filterDropList.SelectedIndex == -1)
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
            this.filterLabel = new Label();
            this.filterDropList = new ComboBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // filterLabel
            // 
            this.filterLabel.AutoSize = true;
            this.filterLabel.Location = new Point(12, 9);
            this.filterLabel.Name = "filterLabel";
            this.filterLabel.Size = new Size(258, 13);
            this.filterLabel.TabIndex = 0;
            this.filterLabel.Text = "Select a category to filter, or (None) to turn off filtering";
            // 
            // filterDropList
            // 
            this.filterDropList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.filterDropList.FormattingEnabled = true;
            this.filterDropList.Location = new Point(15, 25);
            this.filterDropList.Name = "filterDropList";
            this.filterDropList.Size = new Size(265, 21);
            this.filterDropList.Sorted = true;
            this.filterDropList.TabIndex = 1;
            this.filterDropList.SelectedIndexChanged += new EventHandler(this.filterDropList_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(68, 70);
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
            this.cancelButton.Location = new Point(149, 70);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // FilterList
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(292, 105);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.filterDropList);
            this.Controls.Add(this.filterLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterList";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Filter Selection";
            this.Load += new EventHandler(this.FilterList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
