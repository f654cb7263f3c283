/*
 * Lets the user pick an existing library file of one kind (chopper, grammar, regexlib or
 * vocabulary) or choose to create a new one. The caller sets Type, BlueFusion and optionally
 * FileDesc before showing the form, because the Load handler reads them to title the form, list
 * the candidate files and preselect the current one. The radio buttons and combo box all route
 * through SetButtonState, so OK is usable only when the choice is complete. On OK, picking an
 * existing file runs the caller's edit check and free-file callbacks. After the dialog closes, the
 * caller reads NewFile, FileDesc and StopFlag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    public partial class ChooseLibraryDlg : Form
    {
        /// <summary>
        /// Selects which kind of library Load lists and how it labels the form; an unset Type is
        /// Chopper, the enum's zero value.
        /// </summary>
        public enum LibraryType
        {
            Chopper,
            Grammar,
            Regexlib,
            Vocabulary
        }

        private BlueFusionEdit blueFusionHelper;
        private bool newFile;
        private string fileDesc;
        private LibraryType type;
        /// <summary>
        /// Entries handed to the access call in Load and then listed by their fileDesc in the combo
        /// box.
        /// </summary>
        private List<VaultFileInfo> allLibs;

        public BlueFusionEdit BlueFusion { set { blueFusionHelper = value; } }
        public LibraryType Type { set { type = value; } }
        public bool NewFile { get { return newFile; } }
        /// <summary>
        /// Set before showing to preselect a file; after OK on an existing file it holds the chosen
        /// entry's description.
        /// </summary>
        public string FileDesc { get { return fileDesc; } set { fileDesc = value; } }
        /// <summary>
        /// Backed by the check box, which Load shows only for vocabularies, so the value matters
        /// only for that type.
        /// </summary>
        public bool StopFlag { get { return checkBoxStop.Checked; } set { checkBoxStop.Checked = value; } }

        /// <summary>
        /// Set by the caller when a file is already attached; the OK handler then frees it and also
        /// checks whether it can still be edited.
        /// </summary>
        public bool IsOldFileExist { get; set; }
        public CheckCanEditHandler CheckCanEditHandler { get; set; }
        public EventHandler FreeCurrentFileEventHandler { get; set; }

        public ChooseLibraryDlg()
        {
            InitializeComponent();

            // Both radios start unchecked so that Load's later Checked assignment raises
            // CheckedChanged and so updates the combo box and the OK button.
            newFile = false;
            fileDesc = "";
            comboBoxExisting.Enabled = false;
            comboBoxExisting.SelectedIndex = -1;
            radioExisting.Checked = false;
            radioNewFile.Checked = false;
            buttonOK.Enabled = false;
            buttonCancel.Enabled = true;
            checkBoxStop.Checked = false;
            allLibs = new List<VaultFileInfo>();
        }


        private void ChooseLibraryDlg_Load(object sender, EventArgs e)
        {
            int index;
            int selIndex = -1;

            VaultAccess access = new VaultAccess();

            switch (type)
            {
                case LibraryType.Chopper:
                this.Text = "Choose Chopper for definition";
                radioExisting.Text = "Choose an existing chopper";
                radioNewFile.Text = "Create a new chopper";
                access.GetChopTables(allLibs, blueFusionHelper, false);
                checkBoxStop.Visible = false;
                break;

                case LibraryType.Grammar:
                this.Text = "Choose Grammar for definition";
                radioExisting.Text = "Choose an existing grammar";
                radioNewFile.Text = "Create a new grammar";
                access.GetGrammars(allLibs, blueFusionHelper, false);
                checkBoxStop.Visible = false;
                break;

                case LibraryType.Regexlib:
                this.Text = "Add regexlib to definition";
                radioExisting.Text = "Choose an existing regexlib";
                radioNewFile.Text = "Create a new regexlib";
                access.GetRegexlibs(allLibs, blueFusionHelper, false);
                checkBoxStop.Visible = false;
                break;

                case LibraryType.Vocabulary:
                this.Text = "Add vocabulary to definition";
                radioExisting.Text = "Choose an existing vocabulary";
                radioNewFile.Text = "Create a new vocabulary";
                access.GetVocabs(allLibs, blueFusionHelper, false);
                checkBoxStop.Visible = true;
                break;
            }

            comboBoxExisting.Items.Clear();
            foreach (VaultFileInfo info in allLibs)
            {
                // The match is exact and case-sensitive. If several entries share the description,
                // the last one's index wins.
                index = comboBoxExisting.Items.Add(info.fileDesc);
                if (fileDesc.Length > 0 && info.fileDesc == fileDesc)
                {
                    selIndex = index;
                }
            }

            // Both radios sit in panel1, so checking one unchecks the other. With no match, for
            // example an empty fileDesc, the dialog defaults to creating a new file.
            if (selIndex != -1)
            {
                comboBoxExisting.SelectedIndex = selIndex;
                radioExisting.Checked = true;
            }
            else
            {
                radioNewFile.Checked = true;
            }
        }

        private void radioExisting_CheckedChanged(object sender, EventArgs e)
        {
            if (radioExisting.Checked)
                comboBoxExisting.Enabled = true;
            else
                comboBoxExisting.Enabled = false;
            SetButtonState();
        }

        private void radioNewFile_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonState();
        }

        private void comboBoxExisting_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonState();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The result is set to OK up front and dropped to None on a failed edit check, which
            // keeps the dialog open for another choice.
            DialogResult = DialogResult.OK;
            newFile = radioNewFile.Checked;
            if (!newFile)
            {
                string errorMsg;
                // SelectedItem is non-null here because SetButtonState enables OK in existing-file
                // mode only when an item is selected.
                string selScheme = comboBoxExisting.SelectedItem.ToString();
                if (FreeCurrentFileEventHandler != null && IsOldFileExist)
                {
                    FreeCurrentFileEventHandler(null, null);
                }

                if (this.CheckCanEditHandler != null)
                {
                    if (!this.CheckCanEditHandler.Invoke(selScheme, out errorMsg))
                    {
                        bool isOriginalEditable = false;
                        // This checks whether the previously attached file is still editable, so
                        // the user can be told if it is locked as well.
                        if (IsOldFileExist && this.CheckCanEditHandler.Invoke(this.fileDesc, out errorMsg))
                        {
                            isOriginalEditable = true;
                        }
                        DialogResult = System.Windows.Forms.DialogResult.None;
                        MessageBox.Show("Could not edit the QKB file because it is open or locked by other application.\n\n" +
                            errorMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        if (IsOldFileExist && !isOriginalEditable)
                        {
                            MessageBox.Show("Could not edit the original QKB file " + fileDesc + " because it is open or locked by other application.\n\n" + errorMsg, 
                                this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        return;
                    }
                    else
                    {
                        if (FreeCurrentFileEventHandler != null)
                        {
                            FreeCurrentFileEventHandler(null, null);
                        }
                    }
                }

                // fileDesc changes only after the edit check passes or when no check handler is
                // set.
                fileDesc = selScheme;
            }
        }


        private void SetButtonState()
        {
            // OK is enabled in existing-file mode only when an item is selected, or always in
            // new-file mode; for example, existing mode with SelectedIndex -1 leaves OK disabled.
            if ((radioExisting.Checked && (comboBoxExisting.SelectedIndex >= 0))
                || (radioNewFile.Checked))
                buttonOK.Enabled = true;
            else
                buttonOK.Enabled = false;
        }
    }
}
