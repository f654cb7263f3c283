/*
 * A modal dialog that collects one parsing rule: either a regular expression or a vocabulary with
 * a category as the matching method, plus a prerequisite expression, notes, a list of output flags
 * and a chopping mode. Callers set the public properties before showing the dialog and read them
 * back after OK. The constructor uses the helper object to load the vocabulary list, and each
 * vocabulary selection reloads the category list for that vocabulary. SetButtonState runs after
 * every relevant change and keeps the OK button enabled only while the chosen matching method is
 * complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// AddEditRule is the dialog class that is used for adding new rules and
    /// modifying existing ones.
    /// </summary>
    public class AddEditRule : System.Windows.Forms.Form
    {
        /// <summary>
        /// Filled by VaultAccess.GetVocabs and sorted by description; the descriptions fill
        /// vocabBox in that order after the "(None)" entry.
        /// </summary>
        private List<VaultFileInfo> vocabs;
        /// <summary>
        /// Designer drop-down widths, captured before the lists are filled, so FillVocabList and
        /// FillCatList widen a drop-down but never shrink it below these.
        /// </summary>
        private int initVocabWidth, initCategoryWidth;
        /// <summary>
        /// Used by FillVocabList to load vocabularies and by FillCatList to find the vocabulary
        /// file and read its categories.
        /// </summary>
        private BlueFusionEdit blueFusionHelper;

        /// <summary>
        /// Sentinel entries matched by text: VocabNone is always item 0 of vocabBox, and
        /// CategoryAll is item 0 of categoryBox whenever a real vocabulary is selected.
        /// </summary>
        public static string CategoryAll = "(All)";
        public static string VocabNone   = "(None)";

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditRule"/> class.
        /// </summary>
        /// <param name="bf">The BlueFusion helper object.</param>
        public AddEditRule(BlueFusionEdit bf)
        {
            InitializeComponent();
            // Must be assigned before FillVocabList runs below, because that call and the category
            // fill it triggers both use the helper.
            blueFusionHelper = bf;
            // add buttons to image list
            buttonImages.Images.Add(Properties.Resources.add);
            buttonImages.Images.Add(Properties.Resources.delete);
            // Image index 0 is the add icon and 1 is the delete icon, matching the order the
            // images were added above.
            addChopFlag.ImageList = buttonImages;
            deleteChopFlag.ImageList = buttonImages;
            addChopFlag.ImageIndex = 0;
            deleteChopFlag.ImageIndex = 1;
            // set up event handlers
            addChopFlag.Click += new EventHandler(AddChopFlag_Click);
            deleteChopFlag.Click += new EventHandler(DeleteChopFlag_Click);
            regexRadio.Click += new EventHandler(RegexRadio_Click);
            vocabRadio.Click += new EventHandler(VocabRadio_Click);
            regexBox.TextChanged += new EventHandler(RegexBox_TextChanged);
            // Selection changes in the flag grid re-run SetButtonState so the delete button tracks
            // whether a row is selected.
            chopFlagsData.SelectionChanged += new EventHandler(ChopFlags_SelectionChanged);
            
            // Captured before FillVocabList can change DropDownWidth.
            initVocabWidth = vocabBox.DropDownWidth;
            vocabs = new List<VaultFileInfo>();
            initCategoryWidth = categoryBox.DropDownWidth;
            regexRadio.Checked = true;
            vocabRadio.Checked = false;
            // Hooked before FillVocabList, so its final SelectedIndex = 0 raises this event, which
            // runs FillCatList and SetButtonState with "(None)" selected and leaves the category
            // box empty and disabled.
            vocabBox.SelectedIndexChanged += new EventHandler(VocabBox_SelectedIndexChanged);
            FillVocabList();

            // fill chop modes and fix chop mode box width
            float max = 0f;
            string itemToAdd = "";
            // Item i is the text for (ChopMode)i, so the ChopMode property can convert directly
            // between SelectedIndex and the enum value.
            Graphics g = chopModeBox.CreateGraphics();
            for (int i = 0; i < 4; ++i)
            {
                switch ((ChopMode)i)
                {
                    case ChopMode.None:
                        itemToAdd = "None";
                        break;
                    case ChopMode.Before:
                        itemToAdd = "Before";
                        break;
                    case ChopMode.After:
                        itemToAdd = "After";
                        break;
                    case ChopMode.Both:
                        itemToAdd = "Both";
                        break;
                }
                max = System.Math.Max(max, g.MeasureString(itemToAdd, chopModeBox.Font).Width);
                chopModeBox.Items.Add(itemToAdd);
            }
            // The widest measured text is rounded to whole pixels, e.g. 41.6 becomes 42; the
            // drop-down is widened only when this exceeds the designer width.
            int width = (int)decimal.Round((decimal)max, 0);
            if (chopModeBox.DropDownWidth < width)
            {
                chopModeBox.DropDownWidth = width;
            }
            // Starts on the first entry, "None".
            chopModeBox.SelectedIndex = 0;

            // finish up by setting button state
            SetButtonState();
        }

        /// <summary>
        /// A public property to get and set the BlueFusion helper object.
        /// </summary>
        /// <value>The BlueFusion helper object.</value>
        public BlueFusionEdit BlueFusionHelper
        {
            get
            {
                return blueFusionHelper;
            }
            set
            {
                // Replacing the helper later does not reload the vocabulary list, which was built
                // from the helper passed to the constructor.
                blueFusionHelper = value;
            }
        }

        #region Form Properties
        /// <summary>
        /// A public boolean property to get and set whether to use the vocab matching method.
        /// </summary>
        /// <value><c>true</c> if using vocab; otherwise, <c>false</c>.</value>
        public bool UseVocab
        {
            get
            {
                return vocabRadio.Checked;
            }
            set
            {
                // Both radios are set explicitly so that false also works, and SetButtonState is
                // called because programmatic changes to Checked do not raise the Click handlers.
                vocabRadio.Checked = value;
                regexRadio.Checked = !value;
                SetButtonState();
            }
        }

        /// <summary>
        /// A public boolean property to get and set whether to use the regex matching method.
        /// </summary>
        /// <value><c>true</c> if using regex; otherwise, <c>false</c>.</value>
        public bool UseRegex
        {
            get
            {
                return regexRadio.Checked;
            }
            set
            {
                // Same pattern as UseVocab with the roles swapped.
                regexRadio.Checked = value;
                vocabRadio.Checked = !value;
                SetButtonState();
            }
        }

        /// <summary>
        /// A public string property to retreive and set the regular expression.
        /// </summary>
        /// <value>The regex.</value>
        public string Regex
        {
            get
            {
                return regexBox.Text;
            }
            set
            {
                regexBox.Text = value;
            }
        }

        /// <summary>
        /// A public string property to get and set the vocab.
        /// </summary>
        /// <value>The vocab.</value>
        public string Vocab
        {
            get
            {
                return vocabBox.Text;
            }
            set
            {
                // FindString does a case-insensitive prefix match and returns the first hit, so
                // "Addr" would select "Address"; when nothing matches, the current selection
                // stays. A successful selection reloads categories and resets them to "(All)", so
                // set Vocab before Category.
                int ind = vocabBox.FindString(value);
                if (ind != -1)
                {
                    vocabBox.SelectedIndex = ind;
                }
            }
        }

        /// <summary>
        /// A public string property to get and set the vocab category.
        /// </summary>
        /// <value>The category.</value>
        public string Category
        {
            get
            {
                return categoryBox.Text;
            }
            set
            {
                // Only finds entries already loaded for the currently selected vocabulary; -1
                // leaves the current category unchanged.
                int ind = categoryBox.FindString(value);
                if (ind != -1)
                {
                    categoryBox.SelectedIndex = ind;
                }
            }
        }

        /// <summary>
        /// A public string property to get and set the prerequisite expression.
        /// </summary>
        /// <value>The prerequisite expression.</value>
        public string Prereq
        {
            get
            {
                return prereqBox.Text;
            }
            set 
            {
                prereqBox.Text = value;
            }
        }
        
        /// <summary>
        /// A public property (of type FendeVel.Platform.ChopMode) to get and set the chop mode.
        /// </summary>
        /// <value>The chop mode.</value>
        public ChopMode ChopMode
        {
            get
            {
                // Relies on the constructor adding the items in enum order; the constructor also
                // selects index 0, so a value is selected from the start.
                return (ChopMode)chopModeBox.SelectedIndex;
            }
            set
            {
                // Setting an index outside the item range makes the ComboBox throw
                // ArgumentOutOfRangeException.
                chopModeBox.SelectedIndex = (int)value;
            }
        }

        public string ChopModeAsString
        {
            get
            {
                // Returns the same four names the constructor puts in chopModeBox; any other value
                // gives an empty string.
                switch (this.ChopMode)
                {
                    case ChopMode.None:
                        return "None";
                    case ChopMode.Before:
                        return "Before";
                    case ChopMode.After:
                        return "After";
                    case ChopMode.Both:
                        return "Both";
                    default:
                        return "";
                }
            }
            set
            {
                // Matching is exact and case-sensitive, so any other string, e.g. "both", falls
                // through to None at the end.
                if (value.Equals("None"))
                {
                    this.ChopMode = ChopMode.None;
                    return;
                }
                if (value.Equals("Before"))
                {
                    this.ChopMode = ChopMode.Before;
                    return;
                }
                if (value.Equals("After"))
                {
                    this.ChopMode = ChopMode.After;
                    return;
                }
                if (value.Equals("Both"))
                {
                    this.ChopMode = ChopMode.Both;
                    return;
                }
                this.ChopMode = ChopMode.None;
            }
        }

        /// <summary>
        /// A public string property to get and set the notes.
        /// </summary>
        /// <value>The notes.</value>
        public string Notes
        {
            get
            {
                return notesBox.Text;
            }
            set
            {
                notesBox.Text = value;
            }
        }
        
        /// <summary>
        /// A public string property to get and set the chopping flags.
        /// </summary>
        /// <value>The chopping flags.</value>
        public string OutputFlagsAsString
        {
            get
            {
                // Rows "A" and "B" give "A, B"; an empty grid gives an empty string.
                string flags = "";
                // read all lines in; don't insert a comma at the end, but insert it between lines
                foreach (DataGridViewRow row in chopFlagsData.Rows)
                {
                    // Row.Index > 0 puts the separator before every row except the first.
                    if (row.Index > 0)
                    {
                        flags += ", ";
                    }
                    flags += row.Cells[0].FormattedValue.ToString();
                }
                return flags;
            }
            set
            {
                chopFlagsData.Rows.Clear();
                // first split the string on a comma followed by one space, then add lines to table
                string[] flags = value.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string flag in flags)
                {
                    chopFlagsData.Rows.Add(flag);
                }
            }
        }

        /// <summary>
        /// Adds the specified flag to the list of chopping flags.
        /// </summary>
        /// <param name="flag">The flag to add.</param>
        public void AddFlag(string flag)
        {
            // Appends as given, with no trimming, duplicate check or sorting, unlike AddNewFlag,
            // which the add button uses.
            chopFlagsData.Rows.Add(flag);
        }

        /// <summary>
        /// A public List of strings property that retrieves the list of chop flags specified.
        /// </summary>
        /// <value>The flags list.</value>
        public List<string> Flags
        {
            get
            {
                // Returns the grid's flags in their current row order.
                List<string> flags = new List<string>();
                foreach (DataGridViewRow row in chopFlagsData.Rows)
                {
                    flags.Add(row.Cells[0].FormattedValue.ToString());
                }
                return flags;
            }
        }
        #endregion


        #region Event Handlers
        /// <summary>
        /// Handles the addChopFlag click event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void AddChopFlag_Click(Object sender, EventArgs e)
        {
            AddFlag dialog = new AddFlag();
            // Cancelling the prompt leaves the flag table unchanged.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string flag = dialog.FlagText;
            // Trimming before the duplicate check lets " X " match an existing "X".
            flag = flag.Trim();
            bool dupFlag;
            int ind = AddNewFlag(flag, out dupFlag);
            if (ind == -1)
            {
                System.Windows.Forms.MessageBox.Show("Could not add flag.", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // For a duplicate nothing is added; the existing row is selected instead, which also
            // updates the delete button through the SelectionChanged handler.
            if (dupFlag)
            {
                System.Windows.Forms.MessageBox.Show("This flag already exists.", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                chopFlagsData.ClearSelection();
                chopFlagsData.Rows[ind].Selected = true;
                return;
            }

            // Refreshes the delete button state after the grid has changed.
            SetButtonState();
        }

        /// <summary>
        /// Handles the deleteChopFlag click event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void DeleteChopFlag_Click(Object sender, EventArgs e)
        {
            if (chopFlagsData.SelectedRows.Count == 0)
            {
                return;
            }
            // The grid has MultiSelect off and FullRowSelect on, so SelectedRows[0] is the only
            // selected row.
            chopFlagsData.Rows.RemoveAt(chopFlagsData.SelectedRows[0].Index);
            SetButtonState();
        }

        /// <summary>
        /// Handles the regexRadio click event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void RegexRadio_Click(Object sender, EventArgs e)
        {
            SetButtonState();
        }

        /// <summary>
        /// Handles the vocabRadio click event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void VocabRadio_Click(Object sender, EventArgs e)
        {
            SetButtonState();
        }

        /// <summary>
        /// Handles the vocabBox selected index changed event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void VocabBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            FillCatList();
            SetButtonState();
        }

        /// <summary>
        /// Handles the regexBox text changed event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void RegexBox_TextChanged(Object sender, EventArgs e)
        {
            SetButtonState();
            // Focus returns to the regex box on every text change, including changes made through
            // the Regex property.
            regexBox.Focus();
        }

        /// <summary>
        /// Handles the chopFlags selection changed event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="e">The event args.</param>
        public void ChopFlags_SelectionChanged(Object sender, EventArgs e)
        {
            SetButtonState();
        }
        #endregion


        #region Helper Methods
        /// <summary>
        /// This subroutine handles the enabling/disabling of the input boxes, the Ok button and the deleteChopFlag button.
        /// </summary>
        private void SetButtonState()
        {
            bool goodVocab = false;
            bool goodRegex = false;

            // enable the input boxes of the selected matching method
            regexBox.Enabled = false;
            // All three inputs start disabled and only the checked method's inputs are enabled
            // again, so with neither radio checked all stay disabled.
            vocabBox.Enabled = false;
            categoryBox.Enabled = false;
            if (regexRadio.Checked)
            {
                regexBox.Enabled = true;
            }
            if (vocabRadio.Checked)
            {
                vocabBox.Enabled = true;
                // With "(None)" chosen the category is blanked, so the goodVocab check below fails
                // and OK stays disabled.
                if (vocabBox.Text.Equals(VocabNone))
                {
                    categoryBox.Text = "";
                    categoryBox.Enabled = false;
                }
                else
                {
                    categoryBox.Enabled = true;
                }
            }

            // Only length is checked for the regex, not whether it parses. For vocab, a real
            // vocabulary with "(All)" as category is enough (length 4 > 0), while "(None)" never
            // qualifies.
            goodRegex = (regexRadio.Checked && (regexBox.Text.Length > 0));
            goodVocab = ((vocabRadio.Checked && (!vocabBox.Text.Equals(VocabNone)) && (categoryBox.Text.Length > 0)));

            // enable delete chop flag button if a row is selected
            if (chopFlagsData.SelectedRows.Count > 0)
            {
                // Delete is enabled only while a flag row is selected.
                deleteChopFlag.Enabled = true;
            }
            else
            {
                deleteChopFlag.Enabled = false;
            }

            // enable Ok button if the selected matching method is complete
            if (goodRegex || goodVocab)
            {
                // OK is enabled only when the checked method is complete, per goodRegex and
                // goodVocab above.
                okButton.Enabled = true;
            }
            else
            {
                okButton.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the help event.
        /// </summary>
        /// <param name="sender">The widget generating the event.</param>
        /// <param name="hlpevent">The help event args.</param>
        private void AddEditRule_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Shows this dialog's help topic, using the dialog's window handle as the owner.
            DFHelpers.DisplayHelp(this.Handle, "dfU_Cstm_PDQE_13000.html");
        }

        /// <summary>
        /// Adds the new flag, or returns a pointer to an existing one.
        /// </summary>
        /// <param name="flag">The flag to add.</param>
        /// <param name="alreadyExists">set True if the flag is a duplicate.</param>
        /// <returns>the row index of the flag in the table.</returns>
        private int AddNewFlag(string flag, out bool alreadyExists)
        {
            // Comparison is exact and case-sensitive against each row's displayed text, so "abc"
            // and "ABC" are treated as different flags.
            alreadyExists = false;
            foreach (DataGridViewRow row in chopFlagsData.Rows)
            {
                if (flag.Equals(row.Cells[0].FormattedValue.ToString()))
                {
                    alreadyExists = true;
                    return row.Index;
                }
            }
            string[] flagToAdd = new string[] {flag};
            chopFlagsData.Rows.Add(flagToAdd);
            // Sorting reorders rows, so the new row's index is found by a second scan. For
            // example, with rows B and D, adding C sorts to B, C, D and returns 1.
            chopFlagsData.Sort(chopFlagsData.Columns[0], ListSortDirection.Ascending);
            foreach (DataGridViewRow row in chopFlagsData.Rows)
            {
                if (row.Cells[0].FormattedValue.ToString().Equals(flag))
                {
                    return row.Index;
                }
            }
            // Reached only if the added text is not found after sorting; the caller treats -1 as a
            // failure.
            return -1;
        }

        /// <summary>
        /// This subroutine fills in the AddRuleDlg's vocab combo box.
        /// </summary>
        private void FillVocabList()
        {
            // Clearing sets SelectedIndex to -1, so the SelectedIndex = 0 at the end counts as a
            // change and raises the selection event.
            vocabBox.Items.Clear();

            float max = 0f;
            Graphics g = vocabBox.CreateGraphics();
            // add in the '(None)' option
            vocabBox.Items.Add(VocabNone);
            max = System.Math.Max(max, g.MeasureString(VocabNone, vocabBox.Font).Width);

            Comparison<VaultFileInfo> cmp = VaultInfoComparison;

            VaultAccess vault = new VaultAccess();
            // Loads the available vocabularies into the shared vocabs list through the helper
            // object.
            vault.GetVocabs(vocabs, blueFusionHelper, false);

            // Sorted by description with VaultInfoComparison, so the drop-down is alphabetical
            // after the fixed "(None)" entry.
            vocabs.Sort(cmp);
            foreach (VaultFileInfo vfi in vocabs)
            {
                vocabBox.Items.Add(vfi.fileDesc);
                max = System.Math.Max(max, g.MeasureString(vfi.fileDesc, vocabBox.Font).Width);
            }

            g.Dispose();
            // Adds 10 pixels of padding. For example, a widest text of 150.3 becomes 160.3, rounds
            // to 160, and the designer width is kept if it is larger.
            max += 10;
            int width = (int)decimal.Round((decimal)max, 0);
            if (width > initVocabWidth)
            {
                vocabBox.DropDownWidth = width;
            }
            else
            {
                vocabBox.DropDownWidth = initVocabWidth;
            }
            // Selects "(None)", which runs FillCatList and SetButtonState through the handler
            // hooked in the constructor.
            vocabBox.SelectedIndex = 0;
        }

        /// <summary>
        /// This subroutine fills in the AddRuleDlg's vocab_cat combo box based on
        /// the currently-selected vocab.
        /// </summary>
        private void FillCatList()
        {
            // Cleared first so categories from the previous vocabulary never remain.
            categoryBox.Items.Clear();

            String vocabName = vocabBox.Text;
            
            // With "(None)" selected, the category box is left empty and disabled.
            if (vocabName.Equals(VocabNone))
            {
                categoryBox.Enabled = false;
                return;
            }
            categoryBox.Enabled = true;

            float max = 0f;
            Graphics g = categoryBox.CreateGraphics();
            // add in the '(All)' option
            categoryBox.Items.Add(CategoryAll);
            max = System.Math.Max(max, g.MeasureString(CategoryAll, categoryBox.Font).Width);

            // With no vocabulary selected, the list holds only "(All)" and no item is selected.
            if (vocabBox.SelectedIndex == -1)
            {
                return;
            }

            // Turns the vocabulary description into a file name under the helper's QKB path, then
            // strips the encryption extension before the category lookup.
            string vocabFileName = DFHelpers.ItemNameToFileName(VaultItemTypes.Vocabulary, vocabName, blueFusionHelper.GetQKBPath());
            DFHelpers.RemoveEncryptExtension(ref vocabFileName); // strip the encryption extension

            List<string> cats = new List<string>();
            string strErr = "";

            // On failure a warning is shown, but any categories already collected are still added
            // and the method carries on.
            if (!blueFusionHelper.GetVocabCategoriesForChop(vocabFileName, cats, ref strErr))
            {
                System.Windows.Forms.MessageBox.Show("Failed filling category list:\n\n" + strErr, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            for (int i = 0; i < cats.Count; ++i)
            {
                categoryBox.Items.Add(cats[i]);
                max = System.Math.Max(max, g.MeasureString(cats[i], categoryBox.Font).Width);
            }

            g.Dispose();
            max += 10;
            int width = (int)decimal.Round((decimal)max, 0);
            if (width > initCategoryWidth)
            {
                categoryBox.DropDownWidth = width;
            }
            else
            {
                categoryBox.DropDownWidth = initCategoryWidth;
            }
            // Always selects "(All)", which overrides any category chosen earlier; this is why
            // Category must be set after Vocab.
            categoryBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Compares two VaultFileInfo objects for a generic list sort.
        /// </summary>
        /// <param name="x">the first object to compare.</param>
        /// <param name="y">the second object to compare.</param>
        /// <returns>an integer indicating the comparison result.</returns>
        private static int VaultInfoComparison(VaultFileInfo x, VaultFileInfo y)
        {
            // Uses string.CompareTo on the descriptions, which is culture-sensitive.
            return x.fileDesc.CompareTo(y.fileDesc);
        }
        #endregion

        #region Boilerplate Code
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The components container owns buttonImages, because the ImageList is created with it, so
        /// the images are released with the form.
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
        /// OK and Cancel carry DialogResult values and act as the Accept and Cancel buttons. The
        /// grid has one read-only column, and users cannot add or delete rows in it directly.
        /// Selection is single, whole-row selection. The combo boxes use DropDownList, so their
        /// Text is always one of their items, which the Vocab, Category and SetButtonState text
        /// checks rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.regexBox = new System.Windows.Forms.TextBox();
            this.categoryBox = new System.Windows.Forms.ComboBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.vocabBox = new System.Windows.Forms.ComboBox();
            this.vocabLabel = new System.Windows.Forms.Label();
            this.regexLabel = new System.Windows.Forms.Label();
            this.vocabRadio = new System.Windows.Forms.RadioButton();
            this.regexRadio = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.notesBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.prereqBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.deleteChopFlag = new System.Windows.Forms.Button();
            this.addChopFlag = new System.Windows.Forms.Button();
            this.chopFlagsData = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.chopModeBox = new System.Windows.Forms.ComboBox();
            this.buttonImages = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chopFlagsData)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(375, 255);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(456, 255);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.regexBox);
            this.groupBox1.Controls.Add(this.categoryBox);
            this.groupBox1.Controls.Add(this.categoryLabel);
            this.groupBox1.Controls.Add(this.vocabBox);
            this.groupBox1.Controls.Add(this.vocabLabel);
            this.groupBox1.Controls.Add(this.regexLabel);
            this.groupBox1.Controls.Add(this.vocabRadio);
            this.groupBox1.Controls.Add(this.regexRadio);
            this.groupBox1.Location = new System.Drawing.Point(12, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(251, 194);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Matching Method";
            // 
            // regexBox
            // 
            this.regexBox.Location = new System.Drawing.Point(40, 40);
            this.regexBox.Name = "regexBox";
            this.regexBox.Size = new System.Drawing.Size(196, 20);
            this.regexBox.TabIndex = 8;
            // 
            // categoryBox
            // 
            this.categoryBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryBox.FormattingEnabled = true;
            this.categoryBox.Location = new System.Drawing.Point(40, 143);
            this.categoryBox.Name = "categoryBox";
            this.categoryBox.Size = new System.Drawing.Size(196, 21);
            this.categoryBox.TabIndex = 7;
            // 
            // categoryLabel
            // 
            this.categoryLabel.AutoSize = true;
            this.categoryLabel.Location = new System.Drawing.Point(37, 127);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(52, 13);
            this.categoryLabel.TabIndex = 6;
            this.categoryLabel.Text = "Category:";
            // 
            // vocabBox
            // 
            this.vocabBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vocabBox.FormattingEnabled = true;
            this.vocabBox.Location = new System.Drawing.Point(40, 100);
            this.vocabBox.Name = "vocabBox";
            this.vocabBox.Size = new System.Drawing.Size(196, 21);
            this.vocabBox.TabIndex = 4;
            // 
            // vocabLabel
            // 
            this.vocabLabel.AutoSize = true;
            this.vocabLabel.Location = new System.Drawing.Point(37, 84);
            this.vocabLabel.Name = "vocabLabel";
            this.vocabLabel.Size = new System.Drawing.Size(63, 13);
            this.vocabLabel.TabIndex = 3;
            this.vocabLabel.Text = "Vocabulary:";
            // 
            // regexLabel
            // 
            this.regexLabel.AutoSize = true;
            this.regexLabel.Location = new System.Drawing.Point(37, 24);
            this.regexLabel.Name = "regexLabel";
            this.regexLabel.Size = new System.Drawing.Size(101, 13);
            this.regexLabel.TabIndex = 2;
            this.regexLabel.Text = "Regular Expression:";
            // 
            // vocabRadio
            // 
            this.vocabRadio.AutoSize = true;
            this.vocabRadio.Location = new System.Drawing.Point(17, 84);
            this.vocabRadio.Name = "vocabRadio";
            this.vocabRadio.Size = new System.Drawing.Size(14, 13);
            this.vocabRadio.TabIndex = 1;
            this.vocabRadio.TabStop = true;
            this.vocabRadio.UseVisualStyleBackColor = true;
            // 
            // regexRadio
            // 
            this.regexRadio.AutoSize = true;
            this.regexRadio.Location = new System.Drawing.Point(17, 24);
            this.regexRadio.Name = "regexRadio";
            this.regexRadio.Size = new System.Drawing.Size(14, 13);
            this.regexRadio.TabIndex = 0;
            this.regexRadio.TabStop = true;
            this.regexRadio.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Notes";
            // 
            // notesBox
            // 
            this.notesBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.notesBox.Location = new System.Drawing.Point(12, 225);
            this.notesBox.Name = "notesBox";
            this.notesBox.Size = new System.Drawing.Size(519, 20);
            this.notesBox.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(281, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(119, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Prerequisite Expression:";
            // 
            // prereqBox
            // 
            this.prereqBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prereqBox.Location = new System.Drawing.Point(284, 26);
            this.prereqBox.Name = "prereqBox";
            this.prereqBox.Size = new System.Drawing.Size(247, 20);
            this.prereqBox.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(281, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Output Flags:";
            // 
            // deleteChopFlag
            // 
            this.deleteChopFlag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteChopFlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteChopFlag.Location = new System.Drawing.Point(507, 96);
            this.deleteChopFlag.Name = "deleteChopFlag";
            this.deleteChopFlag.Size = new System.Drawing.Size(24, 23);
            this.deleteChopFlag.TabIndex = 18;
            this.deleteChopFlag.UseVisualStyleBackColor = true;
            // 
            // addChopFlag
            // 
            this.addChopFlag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addChopFlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addChopFlag.Location = new System.Drawing.Point(507, 72);
            this.addChopFlag.Name = "addChopFlag";
            this.addChopFlag.Size = new System.Drawing.Size(24, 23);
            this.addChopFlag.TabIndex = 17;
            this.addChopFlag.UseVisualStyleBackColor = true;
            // 
            // chopFlagsData
            // 
            this.chopFlagsData.AllowUserToAddRows = false;
            this.chopFlagsData.AllowUserToDeleteRows = false;
            this.chopFlagsData.AllowUserToResizeRows = false;
            this.chopFlagsData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chopFlagsData.BackgroundColor = System.Drawing.SystemColors.Window;
            this.chopFlagsData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.chopFlagsData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.chopFlagsData.Location = new System.Drawing.Point(284, 73);
            this.chopFlagsData.MultiSelect = false;
            this.chopFlagsData.Name = "chopFlagsData";
            this.chopFlagsData.RowHeadersVisible = false;
            this.chopFlagsData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.chopFlagsData.Size = new System.Drawing.Size(217, 102);
            this.chopFlagsData.TabIndex = 16;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "flagNameColumn";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn1.HeaderText = "Flag Name";
            this.dataGridViewTextBoxColumn1.MaxInputLength = 128;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(281, 188);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Chopping Mode:";
            // 
            // chopModeBox
            // 
            this.chopModeBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chopModeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chopModeBox.FormattingEnabled = true;
            this.chopModeBox.Location = new System.Drawing.Point(372, 185);
            this.chopModeBox.Name = "chopModeBox";
            this.chopModeBox.Size = new System.Drawing.Size(157, 21);
            this.chopModeBox.TabIndex = 8;
            // 
            // buttonImages
            // 
            this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
            this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // AddEditRule
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(543, 290);
            this.Controls.Add(this.chopModeBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.deleteChopFlag);
            this.Controls.Add(this.addChopFlag);
            this.Controls.Add(this.chopFlagsData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.prereqBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.notesBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditRule";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Rule";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chopFlagsData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox notesBox;
        private System.Windows.Forms.ComboBox vocabBox;
        private System.Windows.Forms.Label vocabLabel;
        private System.Windows.Forms.Label regexLabel;
        private System.Windows.Forms.RadioButton vocabRadio;
        private System.Windows.Forms.RadioButton regexRadio;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.ComboBox categoryBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox prereqBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button deleteChopFlag;
        private System.Windows.Forms.Button addChopFlag;
        /// <summary>
        /// Its single column holds the flag names; all flag logic reads Cells[0] of each row.
        /// </summary>
        private System.Windows.Forms.DataGridView chopFlagsData;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox chopModeBox;
        private System.Windows.Forms.ImageList buttonImages;
        private System.Windows.Forms.TextBox regexBox;
        #endregion
    }
}
