/*
 * A modal dialog that gathers the name, data type, default categories and abbreviation for saving
 * a parse definition. The caller sets BlueFusion (and GrammarEditor) before showing it, because
 * Load uses that helper to fill the data type list, turn likelihood numbers into display text and
 * collect the current locales. The OK handler resolves the chosen data type name to its index,
 * checks the typed name against existing definitions, and may ask before overwriting. It then
 * copies the category list back into DefaultCategories for the caller to read with the other
 * result properties. Data types created with the New button are unloaded again when the dialog
 * closes with any result other than OK.
 */
using FendeVel.Platform;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace FendeVel.ParseTool
{
    /// <summary>
    /// Every edit to the name, abbreviation, data type selection or category list calls
    /// SetButtonState, so the OK, Edit and Delete buttons always reflect the current input.
    /// </summary>
    public class ParseDefSaveDlg : System.Windows.Forms.Form
    {
        #region VisualElements
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label parseDefLabel;
        private System.Windows.Forms.ComboBox parseDataTypeList;
        private System.Windows.Forms.Label dataTypeLabel;
        private System.Windows.Forms.Label parseDefSepLabel;
        private System.Windows.Forms.Label parseDefNameLabel;
        private System.Windows.Forms.TextBox parseDefNameText;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label defCatLabel;
        private System.Windows.Forms.ListView defCatList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button addCatButton;
        private System.Windows.Forms.Button editCatButton;
        private System.Windows.Forms.Button delCatButton;
        private System.Windows.Forms.ImageList buttonImages;
        private System.Windows.Forms.Button newButton;
        private TextBox abbrevTextBox;
        private Label abbrLabel;
        #endregion VisualElements

        /// <summary>
        /// UInt32.MaxValue marks "no data type". FillDataTypeList compares against it, so if the
        /// caller never sets DataTypeIndex, nothing is preselected. After OK it holds the index of
        /// the chosen name, or its old value if no entry in dataTypes matches.
        /// </summary>
        uint dataTypeIndex = UInt32.MaxValue;
        /// <summary>
        /// This value has meaning only when Overwrite is true; otherwise it keeps its earlier
        /// value.
        /// </summary>
        uint overwriteParseIndex = UInt32.MaxValue;
               
        bool overwrite = false;
        bool disableRegex = false;
        bool newParseDef = false;
        string soughtCategory = "";

        /// <summary>
        /// On input, this holds the categories shown on Load. The OK handler replaces it with a new
        /// list built from the list view, so the caller must read it again afterwards.
        /// </summary>
        List<DefaultCategoryInfo> defaultCategories = new List<DefaultCategoryInfo>();
        string parseDefnName = "";
        /// <summary>
        /// This is filled on Load by the helper and is what vlt_CanAddFileToList searches; it stays
        /// empty until Load has run.
        /// </summary>
        List<String> currLocales = new List<String>();
        /// <summary>
        /// Names of data types created during this session, kept so FormClosing can unload them if
        /// the dialog is not confirmed.
        /// </summary>
        List<String> newDataTypes = new List<String>();
        /// <summary>
        /// Name/index pairs from the helper, sorted by name; the OK handler uses them to map the
        /// combo text back to an index.
        /// </summary>
        List<DataTypeInfo> dataTypes = new List<DataTypeInfo>();
        FendeVel.Platform.BlueFusionEdit blueFusionHelper = null;
        /// <summary>
        /// One instance is reused for every New click, so its fields carry over between uses.
        /// </summary>
        public NewDataTypeDlg dlg = new NewDataTypeDlg();

        GrammarEditor grammarEdit = null;

        public ParseDefSaveDlg()
        {
            InitializeComponent();
        }

        public FendeVel.Platform.BlueFusionEdit BlueFusion
        {
            set { blueFusionHelper = value; }
        }

        public GrammarEditor GrammarEditor
        {
            set { grammarEdit = value; }
        }

        public string ParseDefinitionName
        {
            get { return parseDefnName; }
            set { parseDefnName = value; }
        }

        public uint DataTypeIndex
        {
            get { return dataTypeIndex; }
            set { dataTypeIndex = value; }
        }

        public bool NewParseDefinition
        {
            get { return newParseDef; }
            set { newParseDef = value; }
        }

        public List<DefaultCategoryInfo> DefaultCategories
        {
            get { return defaultCategories; }
            set { defaultCategories = value; }
        }

        /// <summary>
        /// Write-only. True retitles the dialog to "Save" and shows the abbreviation row; false
        /// hides that row but leaves the title as it was.
        /// </summary>
        public bool IsIncompletedFile
        {
            set
            {
                if (value) { this.Text = "Save"; };
                abbrLabel.Visible = value;
                abbrevTextBox.Visible = value;
               
            }
        }

        public string SoughtCategory
        {
            // This reads the text box on every call, so it returns what the user typed rather than
            // the value set earlier.
            get
            {
                soughtCategory = this.abbrevTextBox.Text;
                return soughtCategory;

            }

            set
            {
                soughtCategory = value;
                abbrevTextBox.Text = soughtCategory;
            }

        }

        public bool Overwrite
        {
            get { return overwrite; }
        }

        public uint OverwriteParseIndex
        {
            get { return overwriteParseIndex; }
        }

        public bool DisableRegex
        {
            get { return disableRegex; }
            set { disableRegex = value; }
        }

        /// <summary>
        /// Returns true only when attrVal equals one of the current locales exactly (ordinal,
        /// case-sensitive); the result is false before Load has filled the list.
        /// </summary>
        public bool vlt_CanAddFileToList(string attrVal)
        {
            bool canIadd = false;
            foreach (string locName in currLocales)
            {
                if (attrVal == locName)
                {
                    canIadd = true;
                    break;
                }
            }
            return canIadd;
        }

        private void ParseDefSaveDlg_Load(object sender, EventArgs e)
        {
            // load icon resources
            buttonImages.Images.Add(Properties.Resources.delete);
            delCatButton.ImageIndex = 0;

            // initialize controls
            parseDefNameText.Text = parseDefnName;
            FillDataTypeList(true);
            foreach (DefaultCategoryInfo currInfo in defaultCategories)
            {
                // The column shows the helper's text for the likelihood, and Tag keeps the raw int
                // that the OK and Edit handlers cast back.
                ListViewItem item = defCatList.Items.Add(currInfo.abbrev);
                item.SubItems.Add(blueFusionHelper.GetVocabularyLikelihood(currInfo.likelihood));
                item.Tag = currInfo.likelihood;
            }

            // list of current locales
            blueFusionHelper.GetCurrLocaleAndAncestors(currLocales);

            SetButtonState();
        }

        /// <summary>
        /// okButton has DialogResult.OK, so the form closes after this handler unless a branch sets
        /// DialogResult to None to keep it open.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // get data type index
            String dataTypeName = parseDataTypeList.SelectedItem.ToString();
            foreach (DataTypeInfo dataTypeInfo in dataTypes)
            {
                if (dataTypeInfo.name == dataTypeName)
                {
                    dataTypeIndex = dataTypeInfo.index;
                    break;
                }
            }

            // check for existence of parse definition
            overwrite = false;
            uint existingDTIndex,
                 parseDefIndex;
            if (blueFusionHelper.ParseDefinitionExists(parseDefNameText.Text, true, out existingDTIndex, out parseDefIndex))
            {
                // The name exists under a different data type; this is rejected outright rather
                // than offered for overwrite.
                if (existingDTIndex != dataTypeIndex)
                {
                    // name is in use by another data type
                    MessageBox.Show("This name is already in use by an existing Parse Definition\nin another data type in this locale", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DialogResult = DialogResult.None;
                    return;
                }

                // name of parse definition changed
                if (newParseDef || !parseDefnName.Equals(parseDefNameText.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    // name is aready in use in parse definitions list
                    if (MessageBox.Show("Overwrite existing Parse Definition?", Properties.Resources.AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }

                    overwriteParseIndex = parseDefIndex;
                    overwrite = true;
                }
            }

            // save name of new parse definition
            parseDefnName = parseDefNameText.Text;

            // create list of default categories
            defaultCategories = new List<DefaultCategoryInfo>();
            foreach (ListViewItem item in defCatList.Items)
            {
                DefaultCategoryInfo defCat = new DefaultCategoryInfo();
                defCat.abbrev = item.Text;
                defCat.likelihood = (int)item.Tag;
                defaultCategories.Add(defCat);
            }
        }

        private void parseDefNameText_TextChanged(object sender, System.EventArgs e)
        {
            SetButtonState();
        }

        private void abbrevTextBox_TextChanged(object sender, System.EventArgs e)
        {
            
            SetButtonState();
        }

        private void parseDataTypeList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetButtonState();
        }

        private void defCatList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetButtonState();
        }

        private void addCatButton_Click(object sender, System.EventArgs e)
        {
            DefCatDlg dlg = new DefCatDlg();
            dlg.Text = "Add Default Category";
            dlg.BlueFusion = blueFusionHelper;
            dlg.GrammarEditor = grammarEdit;

            if (dlg.ShowDialog() != DialogResult.OK) { return; }

            // add to list
            ListViewItem item = defCatList.Items.Add(dlg.Abbreviation);
            item.SubItems.Add(blueFusionHelper.GetVocabularyLikelihood(dlg.Likelihood));
            item.Tag = dlg.Likelihood;
            SetButtonState();
        }

        private void editCatButton_Click(object sender, System.EventArgs e)
        {
            // MultiSelect is off, so there is at most one selected item and index 0 is it.
            if (defCatList.SelectedIndices.Count == 0) { return; }

            ListViewItem item = defCatList.SelectedItems[0];
            DefCatDlg dlg = new DefCatDlg();
            dlg.Text = "Edit Default Category";
            dlg.Abbreviation = item.Text;
            dlg.Likelihood = (int)item.Tag;
            dlg.BlueFusion = blueFusionHelper;
            dlg.GrammarEditor = grammarEdit;

            if (dlg.ShowDialog() != DialogResult.OK) { return; }
            // update item
            item.Text = dlg.Abbreviation;
            item.SubItems[1].Text = blueFusionHelper.GetVocabularyLikelihood(dlg.Likelihood);
            item.Tag = dlg.Likelihood;
            SetButtonState();
        }

        private void delCatButton_Click(object sender, System.EventArgs e)
        {
            if (defCatList.SelectedIndices.Count == 0) { return; }

            // delete selected item
            defCatList.Items.RemoveAt(defCatList.SelectedIndices[0]);
            SetButtonState();
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            dlg.BlueFusion = blueFusionHelper;
            if (dlg.ShowDialog() != DialogResult.OK) { return; }
            newDataTypes.Add(dlg.DataTypeName);
            // The list is refilled without reselecting the previous data type; the new one is
            // selected below only if its exact name appears after the refill.
            FillDataTypeList(false);

            // select new data type
            int index = parseDataTypeList.FindStringExact(dlg.DataTypeName);
            if (index != -1)
            {
                parseDataTypeList.SelectedIndex = index;
            }

            SetButtonState();
        }

        private void ParseDefSaveDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // unload new data types in case user cancels out
            string errMsg;
            // Any result other than OK (Cancel, Escape, the close box, or a rejected OK that set
            // None) discards the data types created here. Each one is unloaded only if
            // EditDataType succeeds, and errMsg is ignored.
            if (DialogResult != DialogResult.OK)
            {
                foreach (string dataTypeName in newDataTypes)
                {
                    if (blueFusionHelper.EditDataType(dataTypeName, out errMsg))
                    {
                        blueFusionHelper.UnloadDataType();
                    }
                }
            }
        }

        /// <summary>
        /// This clears and refills the combo from the helper and sorts by name. With selectCurrent,
        /// it selects the entry whose index equals dataTypeIndex. If GetDataTypeList fails, the
        /// combo stays empty and OK stays disabled.
        /// </summary>
        private void FillDataTypeList(bool selectCurrent)
        {
            parseDataTypeList.Items.Clear();
            int index,
                currIndex = -1;
            if (blueFusionHelper.GetDataTypeList(dataTypes))
            {
                dataTypes.Sort(DataTypeInfoComparison);
                float width = 0;
                Graphics g = parseDataTypeList.CreateGraphics();
                foreach (DataTypeInfo dataTypeInfo in dataTypes)
                {
                    index = parseDataTypeList.Items.Add(dataTypeInfo.name);
                    if (dataTypeInfo.index == dataTypeIndex)
                    {
                        currIndex = index;
                    }
                    // dropdown list needs to be wide enough for largest string
                    width = Math.Max(width, g.MeasureString(dataTypeInfo.name, parseDataTypeList.Font).Width);
                }
                g.Dispose();
                // need a little padding
                width += 10;
                int newWidth = (int)Decimal.Round((Decimal)width, 0);
                if (newWidth > parseDataTypeList.DropDownWidth)
                {
                    parseDataTypeList.DropDownWidth = newWidth;
                }
            }
            if (selectCurrent && (currIndex != -1))
            {
                parseDataTypeList.SelectedIndex = currIndex;
            }
        }

        private void SetButtonState()
        {
            // With nothing selected, focus moves to Add first, so it does not stay on a button
            // that is about to be disabled.
            if (defCatList.SelectedIndices.Count == 0)
            {
                if (editCatButton.Focused || delCatButton.Focused)
                { addCatButton.Focus(); }
                editCatButton.Enabled = false;
                delCatButton.Enabled = false;
            }
            else
            {
                editCatButton.Enabled = true;
                delCatButton.Enabled = true;
            }
            // ready to save
            if ((parseDefNameText.Text.Length == 0) || (parseDataTypeList.SelectedIndex == -1) || (abbrevTextBox.Text.Length == 0) || defCatList.Items.Count == 0)
            {
                okButton.Enabled = false;
            }
            else
            {
                okButton.Enabled = true;
            }
        }

        /// <summary>
        /// A culture-sensitive name comparison used to sort dataTypes alphabetically for the combo.
        /// </summary>
        private static int DataTypeInfoComparison(DataTypeInfo x, DataTypeInfo y)
        {
            return x.name.CompareTo(y.name);
        }

        #region component-initialization
        /// <summary>
        /// This releases the container holding buttonImages together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds the layout and wires every event handler. okButton and cancelButton are also
        /// the form's Accept and Cancel buttons, so Enter and Escape close the dialog with OK and
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {

            this.components = new System.ComponentModel.Container();
            this.parseDefLabel = new System.Windows.Forms.Label();
            this.parseDataTypeList = new System.Windows.Forms.ComboBox();
            this.dataTypeLabel = new System.Windows.Forms.Label();
            this.parseDefSepLabel = new System.Windows.Forms.Label();
            this.parseDefNameLabel = new System.Windows.Forms.Label();
            this.parseDefNameText = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.defCatLabel = new System.Windows.Forms.Label();
            this.defCatList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.addCatButton = new System.Windows.Forms.Button();
            this.editCatButton = new System.Windows.Forms.Button();
            this.delCatButton = new System.Windows.Forms.Button();
            this.buttonImages = new System.Windows.Forms.ImageList(this.components);
            this.newButton = new System.Windows.Forms.Button();
            this.abbrevTextBox = new System.Windows.Forms.TextBox();
            this.abbrLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // parseDefLabel
            // 
            this.parseDefLabel.AutoSize = true;
            this.parseDefLabel.Location = new System.Drawing.Point(12, 9);
            this.parseDefLabel.Name = "parseDefLabel";
            this.parseDefLabel.Size = new System.Drawing.Size(79, 13);
            this.parseDefLabel.TabIndex = 0;
            this.parseDefLabel.Text = "Parse definition";
            // 
            // parseDataTypeList
            // 
            this.parseDataTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parseDataTypeList.FormattingEnabled = true;
            this.parseDataTypeList.Location = new System.Drawing.Point(95, 54);
            this.parseDataTypeList.Name = "parseDataTypeList";
            this.parseDataTypeList.Size = new System.Drawing.Size(210, 21);
            this.parseDataTypeList.TabIndex = 5;
            this.parseDataTypeList.SelectedIndexChanged += new System.EventHandler(this.parseDataTypeList_SelectedIndexChanged);
            // 
            // dataTypeLabel
            // 
            this.dataTypeLabel.AutoSize = true;
            this.dataTypeLabel.Location = new System.Drawing.Point(22, 57);
            this.dataTypeLabel.Name = "dataTypeLabel";
            this.dataTypeLabel.Size = new System.Drawing.Size(56, 13);
            this.dataTypeLabel.TabIndex = 4;
            this.dataTypeLabel.Text = "&Data type:";
            // 
            // parseDefSepLabel
            // 
            this.parseDefSepLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.parseDefSepLabel.Location = new System.Drawing.Point(95, 16);
            this.parseDefSepLabel.Name = "parseDefSepLabel";
            this.parseDefSepLabel.Size = new System.Drawing.Size(290, 2);
            this.parseDefSepLabel.TabIndex = 1;
            // 
            // parseDefNameLabel
            // 
            this.parseDefNameLabel.AutoSize = true;
            this.parseDefNameLabel.Location = new System.Drawing.Point(22, 31);
            this.parseDefNameLabel.Name = "parseDefNameLabel";
            this.parseDefNameLabel.Size = new System.Drawing.Size(38, 13);
            this.parseDefNameLabel.TabIndex = 2;
            this.parseDefNameLabel.Text = "&Name:";
            // 
            // parseDefNameText
            // 
            this.parseDefNameText.Location = new System.Drawing.Point(95, 28);
            this.parseDefNameText.Name = "parseDefNameText";
            this.parseDefNameText.Size = new System.Drawing.Size(210, 20);
            this.parseDefNameText.TabIndex = 3;
            this.parseDefNameText.TextChanged += new System.EventHandler(this.parseDefNameText_TextChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(119, 266);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 27;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(200, 266);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 28;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // defCatLabel
            // 
            this.defCatLabel.AutoSize = true;
            this.defCatLabel.Location = new System.Drawing.Point(22, 84);
            this.defCatLabel.Name = "defCatLabel";
            this.defCatLabel.Size = new System.Drawing.Size(97, 13);
            this.defCatLabel.TabIndex = 7;
            this.defCatLabel.Text = "Default &Categories:";
            // 
            // defCatList
            // 
            this.defCatList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.defCatList.FullRowSelect = true;
            this.defCatList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.defCatList.HideSelection = false;
            this.defCatList.Location = new System.Drawing.Point(25, 100);
            this.defCatList.MultiSelect = false;
            this.defCatList.Name = "defCatList";
            this.defCatList.Size = new System.Drawing.Size(304, 110);
            this.defCatList.TabIndex = 8;
            this.defCatList.UseCompatibleStateImageBehavior = false;
            this.defCatList.View = System.Windows.Forms.View.Details;
            this.defCatList.SelectedIndexChanged += new System.EventHandler(this.defCatList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Category";
            this.columnHeader1.Width = 143;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Likelihood";
            this.columnHeader2.Width = 120;
            // 
            // addCatButton
            // 
            this.addCatButton.Location = new System.Drawing.Point(335, 100);
            this.addCatButton.Name = "addCatButton";
            this.addCatButton.Size = new System.Drawing.Size(50, 23);
            this.addCatButton.TabIndex = 9;
            this.addCatButton.Text = "&Add...";
            this.addCatButton.UseVisualStyleBackColor = true;
            this.addCatButton.Click += new System.EventHandler(this.addCatButton_Click);
            // 
            // editCatButton
            // 
            this.editCatButton.Location = new System.Drawing.Point(335, 129);
            this.editCatButton.Name = "editCatButton";
            this.editCatButton.Size = new System.Drawing.Size(50, 23);
            this.editCatButton.TabIndex = 10;
            this.editCatButton.Text = "&Edit...";
            this.editCatButton.UseVisualStyleBackColor = true;
            this.editCatButton.Click += new System.EventHandler(this.editCatButton_Click);
            // 
            // delCatButton
            // 
            this.delCatButton.ImageList = this.buttonImages;
            this.delCatButton.Location = new System.Drawing.Point(335, 158);
            this.delCatButton.Name = "delCatButton";
            this.delCatButton.Size = new System.Drawing.Size(24, 23);
            this.delCatButton.TabIndex = 11;
            this.delCatButton.UseVisualStyleBackColor = true;
            this.delCatButton.Click += new System.EventHandler(this.delCatButton_Click);
            // 
            // buttonImages
            // 
            this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
            this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // newButton
            // 
            this.newButton.Location = new System.Drawing.Point(311, 52);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(50, 23);
            this.newButton.TabIndex = 6;
            this.newButton.Text = "Ne&w...";
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // abbrevTextBox
            // 
            this.abbrevTextBox.Location = new System.Drawing.Point(95, 225);
            this.abbrevTextBox.Name = "abbrevTextBox";
            this.abbrevTextBox.Size = new System.Drawing.Size(210, 20);
            this.abbrevTextBox.TabIndex = 30;
            this.abbrevTextBox.TextChanged += new System.EventHandler(this.abbrevTextBox_TextChanged);
            // 
            // abbrLabel
            // 
            this.abbrLabel.AutoSize = true;
            this.abbrLabel.Location = new System.Drawing.Point(22, 228);
            this.abbrLabel.Name = "abbrLabel";
            this.abbrLabel.Size = new System.Drawing.Size(69, 13);
            this.abbrLabel.TabIndex = 29;
            this.abbrLabel.Text = "&Abbreviation:";
            // 
            // ParseDefSaveDlg
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(397, 298);
            this.Controls.Add(this.abbrevTextBox);
            this.Controls.Add(this.abbrLabel);
            this.Controls.Add(this.newButton);
            this.Controls.Add(this.delCatButton);
            this.Controls.Add(this.editCatButton);
            this.Controls.Add(this.addCatButton);
            this.Controls.Add(this.defCatList);
            this.Controls.Add(this.defCatLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.parseDefNameText);
            this.Controls.Add(this.parseDefNameLabel);
            this.Controls.Add(this.parseDefSepLabel);
            this.Controls.Add(this.dataTypeLabel);
            this.Controls.Add(this.parseDataTypeList);
            this.Controls.Add(this.parseDefLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParseDefSaveDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save As";
            this.Load += new System.EventHandler(this.ParseDefSaveDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParseDefSaveDlg_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    
    }
}
