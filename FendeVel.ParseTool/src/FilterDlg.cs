/*
 * A modal dialog in which the user builds a list of filter conditions on named columns. Before
 * showing it, the caller registers columns with AddColumnName and may seed Conditions. On load,
 * the column names fill the column drop list and the seeded conditions fill the condition list.
 * Choosing a column fills the comparison list with numeric or text comparisons, and Add Condition
 * validates the value, builds a ConditionInfo and appends it to the list. OK copies the list back
 * into the store that Conditions returns, and SetButtonState runs after every input change to keep
 * the add and delete buttons in step.
 */
namespace FendeVel.ParseTool {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Summary description for FilterDlg.
	/// </summary>
	public class FilterDlg : System.Windows.Forms.Form {
		/// <summary>
		/// Kept in the same order as the items in columnDropList, because the load handler adds the
		/// names in list order and later code uses the drop list's SelectedIndex directly as an
		/// index into this list.
		/// </summary>
		System.Collections.Generic.List<ColumnInfo> colInfo;
		/// <summary>
		/// Holds the seeded conditions until OK is pressed, and after that the conditions shown in
		/// the list box; Cancel leaves the seeded set as it was, since only okButton_Click rewrites
		/// it.
		/// </summary>
		System.Collections.Generic.List<ConditionInfo> condInfo;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label columnLabel;
		private System.Windows.Forms.ComboBox columnDropList;
		private System.Windows.Forms.ComboBox comparisonDropList;
		private System.Windows.Forms.Label comparisonLabel;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.TextBox valueText;
		private System.Windows.Forms.CheckBox matchCheckbox;
		private System.Windows.Forms.ListBox conditionList;
		private System.Windows.Forms.Label separatorLabel;
		private System.Windows.Forms.Button addCondButton;
		private System.Windows.Forms.Label conditionLabel;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.ImageList buttonImages;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Pairs a column name with whether it takes numeric comparisons or text comparisons.
		/// </summary>
		private class ColumnInfo {
			bool isNumeric;
			string colName = "";

			public string ColumnName {
				get {
					return colName;
				}
				set {
					colName = value;
				}
			}

			public bool IsNumeric {
				get {
					return isNumeric;
				}
				set {
					isNumeric = value;
				}
			}
		}

		/// <summary>
		/// Build a new instance of FilterDlg.
		/// </summary>
		public FilterDlg() {
			InitializeComponent();

			this.colInfo   = new System.Collections.Generic.List <ColumnInfo>();     // stores the column information for the given data view
			this.condInfo = new System.Collections.Generic.List <ConditionInfo>();
		}

		/// <summary>
		/// The getter returns a new list holding the same ConditionInfo objects, so adding to or
		/// removing from it leaves the dialog unchanged, while editing one of its elements does
		/// not. A null value makes the setter's foreach throw. Setting this after the form has
		/// loaded does not refresh the list box, because the list is filled only in the Load
		/// handler.
		/// </summary>
		public System.Collections.Generic.List<ConditionInfo> Conditions {
			get {
				System.Collections.Generic.List <ConditionInfo> newInfo = new System.Collections.Generic.List <ConditionInfo>();
				foreach (ConditionInfo inInfo in this.condInfo) {
					newInfo.Add(inInfo);
				}
				return newInfo;
			}
			set {
				this.condInfo.Clear();
				System.Collections.Generic.List <ConditionInfo> inInfo = value as System.Collections.Generic.List <ConditionInfo>;
				foreach (ConditionInfo newInfo in inInfo) {
					this.condInfo.Add(newInfo);
				}
			}
		}
				
		/// <summary>
		/// Appends without checking for duplicates; it must be called before the form loads, or the
		/// column never appears in the drop list.
		/// </summary>
		public void AddColumnName(string colName, bool isNumeric)	{
			ColumnInfo colInfo = new ColumnInfo(); 
			colInfo.ColumnName = colName;
			colInfo.IsNumeric = isNumeric;
			this.colInfo.Add(colInfo);
		}
		
		private void FilterDlg_Load(object sender, System.EventArgs e) {
			// The delete image is expected at index 0, so the image list must be empty when this
			// runs.
			this.buttonImages.Images.Add(global::FendeVel.ParseTool.Properties.Resources.delete);
			this.deleteButton.ImageIndex = 0;

			// populate the column name drop down list
			foreach (ColumnInfo col in this.colInfo) {     
				this.columnDropList.Items.Add(col.ColumnName);
			}

			// populate the conditions list
			foreach(ConditionInfo cond in this.condInfo) {
				this.conditionList.Items.Add(cond);
			}
				
			// set the enabled state on the add button and delete button
			this.SetButtonState();
		}

		/// <summary>
		/// The button's DialogResult is OK, so the form closes after this runs; items are copied in
		/// display order, and every item is assumed to be a ConditionInfo.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e) {
			this.condInfo.Clear();
			for (int i = 0; i < this.conditionList.Items.Count; i++) {
				this.condInfo.Add((ConditionInfo)(this.conditionList.Items[i]));
			}
		}
		
		private void FilterDlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent) {
			FendeVel.Platform.DFHelpers.DisplayHelp(this.Handle, "dfU_Cstm_PDQE_13000.html");
		}

		private void columnDropList_SelectionChangeCommitted(object sender, System.EventArgs e) {
			// the user selected a column in the column drop list

			// make sure they actually changed the current column
			int columnIndex = this.columnDropList.SelectedIndex;
			// With nothing selected, the comparison choices are cleared so that no stale
			// comparison can be added.
			if (columnIndex == -1) {
				// didn't actually change it...
				this.comparisonDropList.Items.Clear();
				this.SetButtonState();
				return;
			}

			// preserve selection state on the comparison list
			string lastSelection = "";
			if (this.comparisonDropList.SelectedItem != null) {
				lastSelection = this.comparisonDropList.SelectedItem.ToString();
			}

			// set the comparison types in the drop down
			this.comparisonDropList.Items.Clear(); 
			// The order of these items matters: addCondButton_Click maps SelectedIndex 0 to 5 onto
			// ComparisonTypes by position, so reordering them means changing its switch as well.
			if (this.colInfo[columnIndex].IsNumeric) {							// populate numeric conditions
				this.comparisonDropList.Items.Add("equal to");
				this.comparisonDropList.Items.Add("not equal to");
				this.comparisonDropList.Items.Add("greater than");
				this.comparisonDropList.Items.Add("greater than or equal to");
				this.comparisonDropList.Items.Add("less than");
				this.comparisonDropList.Items.Add("less than or equal to");
				this.matchCheckbox.Checked = false;								// numerics don't need match case set
				this.matchCheckbox.Enabled = false;							
			}
			else {															// populate alphabetic conditions
				this.comparisonDropList.Items.Add("equal to");
				this.comparisonDropList.Items.Add("not equal to");
				this.comparisonDropList.Items.Add("begins with");
				this.comparisonDropList.Items.Add("ends with");
				this.comparisonDropList.Items.Add("contains");
				this.comparisonDropList.Items.Add("like");
				this.matchCheckbox.Enabled = true;
			}
			
			// if the items exist in the list, restore the last selection
			columnIndex = this.comparisonDropList.FindStringExact(lastSelection);
			if (columnIndex != -1) {
				this.comparisonDropList.SelectedIndex = columnIndex;
			}
			
			// reset buttons state
			this.SetButtonState();
		}

		private void comparisonDropList_SelectionChangeCommitted(object sender, System.EventArgs e) {
			this.SetButtonState();
		}

		private void conditionList_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.SetButtonState();
		}

		private void valueText_TextChanged(object sender, System.EventArgs e) {
			this.SetButtonState();
		}

		private void addCondButton_Click(object sender, System.EventArgs e) {
			// Reached only when a column and a comparison are selected, since SetButtonState
			// disables the button otherwise.
			ColumnInfo col = this.colInfo[this.columnDropList.SelectedIndex];

			// validate the value
			if (col.IsNumeric) {
				// numeric comparisons must have only digits
				string value = this.valueText.Text;
				// Every character must pass Char.IsNumber, so "12" is accepted while "-3" fails on
				// '-' and "1.5" fails on '.'.
				for (int i = 0; i < value.Length; i++) {
					if (!Char.IsNumber(value[i])) {
						MessageBox.Show("Please enter a whole number greater than or equal to zero", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.valueText.Focus();
						return;
					}
				}
			} else {
				// textual comparisons can have anything, but check for basic rules
				// all textual comparisons except Equals NotEquals requires length > 0
				if (this.valueText.Text.Length == 0 && this.comparisonDropList.SelectedIndex > 1) {
					MessageBox.Show("Please enter a text value", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.valueText.Focus();
					return;
				}
				
				// LIKE comparison requires a valid regular expression
				if (this.comparisonDropList.SelectedIndex == 5) {
					try {
						new Regex(this.valueText.Text);
					} catch (ArgumentException) {
						MessageBox.Show("Please enter a valid Regular Expression", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.valueText.Focus();
						return;
					}
				}
			}

			// add the condition
			ConditionInfo condition = new ConditionInfo();
			condition.ColumnName = col.ColumnName;
			condition.ColumnIsNumeric = col.IsNumeric;

			if (col.IsNumeric) {
				switch (this.comparisonDropList.SelectedIndex) {
					case 0: 
						condition.ComparisonType = ComparisonTypes.Equals;
						break;
					case 1: 
						condition.ComparisonType = ComparisonTypes.NotEquals;
						break;
					case 2: 
						condition.ComparisonType = ComparisonTypes.GreaterThan;
						break;
					case 3: 
						condition.ComparisonType = ComparisonTypes.GreaterThanOrEqualTo;
						break;
					case 4: 
						condition.ComparisonType = ComparisonTypes.LessThan;
						break;
					case 5: 
						condition.ComparisonType = ComparisonTypes.LessThanOrEqualTo;
						break;
				}
			} else {
				switch (this.comparisonDropList.SelectedIndex) {
					case 0: 
						condition.ComparisonType = ComparisonTypes.Equals;
						break;
					case 1: 
						condition.ComparisonType = ComparisonTypes.NotEquals;
						break;
					case 2: 
						condition.ComparisonType = ComparisonTypes.BeginsWith;
						break;
					case 3: 
						condition.ComparisonType = ComparisonTypes.EndsWith;
						break;
					case 4: 
						condition.ComparisonType = ComparisonTypes.Contains;
						break;
					case 5: 
						condition.ComparisonType = ComparisonTypes.Like;
						break;
				}
			}

			condition.ComparisonValue = this.valueText.Text;
			// For numeric columns this is false, because selecting the column cleared and disabled
			// the checkbox.
			condition.MatchCase = this.matchCheckbox.Checked;
			this.conditionList.Items.Add(condition);

			// reset dialog for data entry of next condition
			this.columnDropList.SelectedIndex = -1;
			this.comparisonDropList.SelectedIndex = -1;
			this.valueText.Text = "";
			this.matchCheckbox.Checked = false;

            // Called explicitly because clearing text that is already empty raises no TextChanged.
            SetButtonState();
		}

		private void deleteButton_Click(object sender, System.EventArgs e) {
			// Always removes the first selected index, because the indices shift after each
			// removal; the loop ends when nothing is selected.
			while (this.conditionList.SelectedIndices.Count > 0) {
				this.conditionList.Items.RemoveAt(this.conditionList.SelectedIndices[0]);
			}
			this.SetButtonState();
		}

		/// <summary>
		/// Add is enabled only with a column and a comparison chosen, plus a non-empty value for
		/// numeric columns; blank text values pass here and are checked per comparison in
		/// addCondButton_Click. Focus is moved away before a button is disabled so that it does not
		/// stay on a disabled control.
		/// </summary>
		private void SetButtonState() {
			// the add condition button is only enabled if the column name,
			// comparison, and value input fields are populated (except for number comparisons,
			// value can be blank)
			// val = true until something fails below
			bool val = true;
			if (this.columnDropList.SelectedIndex == -1 || this.comparisonDropList.SelectedIndex == -1) {
				val = false;
			} else {
				int index = this.columnDropList.SelectedIndex;
				if (this.colInfo[index].IsNumeric && this.valueText.Text.Length == 0) {
					val = false;
				}
			}
			
			// set the state of the Add Condition button
			if (val) {
				this.addCondButton.Enabled = true;
			} else {
				// this fixes a bug that allows for a non-enabled focus on the AddCondition button
				if (this.addCondButton.Focused) {
					this.columnDropList.Focus();
				}
				this.addCondButton.Enabled = false;
			}
			
			// the delete condition button is only enabled if there are conditions that can be deleted
			if (this.conditionList.SelectedIndices.Count == 0) {
				// this fixes a bug that allows for a non-enabled focus on the DeleteCondition button
				if (this.deleteButton.Focused) {
					this.conditionList.Focus();
				}
				this.deleteButton.Enabled = false;
			} else {
				this.deleteButton.Enabled = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.columnLabel = new System.Windows.Forms.Label();
			this.columnDropList = new System.Windows.Forms.ComboBox();
			this.comparisonDropList = new System.Windows.Forms.ComboBox();
			this.comparisonLabel = new System.Windows.Forms.Label();
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueText = new System.Windows.Forms.TextBox();
			this.matchCheckbox = new System.Windows.Forms.CheckBox();
			this.conditionList = new System.Windows.Forms.ListBox();
			this.separatorLabel = new System.Windows.Forms.Label();
			this.addCondButton = new System.Windows.Forms.Button();
			this.conditionLabel = new System.Windows.Forms.Label();
			this.deleteButton = new System.Windows.Forms.Button();
			this.buttonImages = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(399, 291);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 14;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(480, 291);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 15;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// columnLabel
			// 
			this.columnLabel.AutoSize = true;
			this.columnLabel.Location = new System.Drawing.Point(12, 9);
			this.columnLabel.Name = "columnLabel";
			this.columnLabel.Size = new System.Drawing.Size(42, 13);
			this.columnLabel.TabIndex = 0;
			this.columnLabel.Text = "C&olumn";
			// 
			// columnDropList
			// 
			this.columnDropList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.columnDropList.FormattingEnabled = true;
			this.columnDropList.Location = new System.Drawing.Point(15, 25);
			this.columnDropList.Name = "columnDropList";
			this.columnDropList.Size = new System.Drawing.Size(160, 21);
			this.columnDropList.TabIndex = 1;
			this.columnDropList.SelectionChangeCommitted += new System.EventHandler(this.columnDropList_SelectionChangeCommitted);
			// 
			// comparisonDropList
			// 
			this.comparisonDropList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comparisonDropList.FormattingEnabled = true;
			this.comparisonDropList.Location = new System.Drawing.Point(205, 25);
			this.comparisonDropList.Name = "comparisonDropList";
			this.comparisonDropList.Size = new System.Drawing.Size(160, 21);
			this.comparisonDropList.TabIndex = 3;
			this.comparisonDropList.SelectionChangeCommitted += new System.EventHandler(this.comparisonDropList_SelectionChangeCommitted);
			// 
			// comparisonLabel
			// 
			this.comparisonLabel.AutoSize = true;
			this.comparisonLabel.Location = new System.Drawing.Point(202, 9);
			this.comparisonLabel.Name = "comparisonLabel";
			this.comparisonLabel.Size = new System.Drawing.Size(62, 13);
			this.comparisonLabel.TabIndex = 2;
			this.comparisonLabel.Text = "Co&mparison";
			// 
			// valueLabel
			// 
			this.valueLabel.AutoSize = true;
			this.valueLabel.Location = new System.Drawing.Point(392, 9);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(34, 13);
			this.valueLabel.TabIndex = 4;
			this.valueLabel.Text = "&Value";
			// 
			// valueText
			// 
			this.valueText.Location = new System.Drawing.Point(395, 25);
			this.valueText.Name = "valueText";
			this.valueText.Size = new System.Drawing.Size(160, 20);
			this.valueText.TabIndex = 5;
			this.valueText.TextChanged += new System.EventHandler(this.valueText_TextChanged);
			// 
			// matchCheckbox
			// 
			this.matchCheckbox.AutoSize = true;
			this.matchCheckbox.Location = new System.Drawing.Point(395, 52);
			this.matchCheckbox.Name = "matchCheckbox";
			this.matchCheckbox.Size = new System.Drawing.Size(82, 17);
			this.matchCheckbox.TabIndex = 6;
			this.matchCheckbox.Text = "Match ca&se";
			this.matchCheckbox.UseVisualStyleBackColor = true;
			// 
			// conditionList
			// 
			this.conditionList.FormattingEnabled = true;
			this.conditionList.Location = new System.Drawing.Point(15, 131);
			this.conditionList.Name = "conditionList";
			this.conditionList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.conditionList.Size = new System.Drawing.Size(510, 134);
			this.conditionList.TabIndex = 11;
			this.conditionList.SelectedIndexChanged += new System.EventHandler(this.conditionList_SelectedIndexChanged);
			// 
			// separatorLabel
			// 
			this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.separatorLabel.Location = new System.Drawing.Point(12, 104);
			this.separatorLabel.Name = "separatorLabel";
			this.separatorLabel.Size = new System.Drawing.Size(543, 2);
			this.separatorLabel.TabIndex = 9;
			// 
			// addCondButton
			// 
			this.addCondButton.Location = new System.Drawing.Point(238, 71);
			this.addCondButton.Name = "addCondButton";
			this.addCondButton.Size = new System.Drawing.Size(90, 23);
			this.addCondButton.TabIndex = 8;
			this.addCondButton.Text = "&Add Condition";
			this.addCondButton.UseVisualStyleBackColor = true;
			this.addCondButton.Click += new System.EventHandler(this.addCondButton_Click);
			// 
			// conditionLabel
			// 
			this.conditionLabel.AutoSize = true;
			this.conditionLabel.Location = new System.Drawing.Point(12, 115);
			this.conditionLabel.Name = "conditionLabel";
			this.conditionLabel.Size = new System.Drawing.Size(56, 13);
			this.conditionLabel.TabIndex = 10;
			this.conditionLabel.Text = "&Conditions";
			// 
			// deleteButton
			// 
			this.deleteButton.ImageList = this.buttonImages;
			this.deleteButton.Location = new System.Drawing.Point(531, 131);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(24, 23);
			this.deleteButton.TabIndex = 12;
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// buttonImages
			// 
			this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
			this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(12, 277);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(543, 2);
			this.label1.TabIndex = 13;
			// 
			// FilterDlg
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(567, 326);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.conditionLabel);
			this.Controls.Add(this.addCondButton);
			this.Controls.Add(this.separatorLabel);
			this.Controls.Add(this.conditionList);
			this.Controls.Add(this.matchCheckbox);
			this.Controls.Add(this.valueText);
			this.Controls.Add(this.valueLabel);
			this.Controls.Add(this.comparisonDropList);
			this.Controls.Add(this.comparisonLabel);
			this.Controls.Add(this.columnDropList);
			this.Controls.Add(this.columnLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filter";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FilterDlg_HelpRequested);
			this.Load += new System.EventHandler(this.FilterDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	} //ENDOF - FilterDlg class
} //ENDOF - FendeVel.ParseTool namespace
