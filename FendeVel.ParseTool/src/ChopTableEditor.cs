/*
 * Edits a chop table in a Windows Forms tab. The editor has a character grid that shows one
 * Unicode block at a time, with classification and operation combo columns, plus grids of initial
 * flags and chop rules. The loaded table itself sits behind blueFusionHelper: LoadFile and
 * SetCurrentChopTableData copy it into the grids, and SaveData copies the grids back and, when
 * asked, writes the file. Initialize must run after MainForm and BlueFusion are set, because it
 * wires the form's controls to the handlers here and loads the name lists that the combo columns
 * and lookups depend on. dataWritten carries the unsaved state through every file action.
 * Switching blocks first flushes the visible grid into the helper, so edits survive the refill.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;

namespace FendeVel.ParseTool
{
    public partial class ChopTableEditor : QKBFileEditorBase
    {
        //*************************************************************
        //
        // PRIVATE DATA

        private int currentBlock;
        /// <summary>
        /// Point size of the glyph column font. GrowFont_Click and ShrinkFont_Click keep it between
        /// 10 and 26 in steps of 4.
        /// </summary>
        private int glyphFontSize;
        /// <summary>
        /// True when nothing is pending. SetDataChanged clears it. A successful disk write in
        /// SaveData, LoadFile, ClearChopTable and CloseChopTable set it again. SaveData returns at
        /// once while it is true, so FileSaveAs clears it first to force a write.
        /// </summary>
        private bool dataWritten;
        /// <summary>
        /// Set by every successful SaveData, including the in-memory flush done on a block switch.
        /// It is exposed read/write through NeedQKBReload, and nothing in this class resets it.
        /// </summary>
        private bool needQKBReload;
        /// <summary>
        /// True from FileNew until a successful disk write or a load. While it is set, FileSave
        /// goes through FileSaveAs, HandleFormatChange skips conversion and failed saves remove the
        /// file they created.
        /// </summary>
        private bool newChop;
        /// <summary>
        /// Find dialog options, remembered between Find calls so the dialog reopens with them and
        /// FindNext reuses the text.
        /// </summary>
        private bool searchFromTop;
        private bool matchWholeWord;
        /// <summary>
        /// Raised while the code itself writes class or operation cells, so
        /// ChopTableGrid_CellValueChanged does not treat those writes as user edits and push them
        /// back into the chop table.
        /// </summary>
        private bool ignoreCellChange;
        private string fileName;
        private string fileDesc;
        private string fileLongDesc;
        /// <summary>
        /// Message from the last failing FileNew, LoadFile, SetCurrentChopTableData or
        /// CheckCanEdit. Callers read it through LastError after a false result.
        /// </summary>
        private string lastError;
        private string searchString;
        /// <summary>
        /// Maps each classification name shown in grid column 2 to its numeric value. Reverse
        /// lookups scan it for the first key holding a given value.
        /// </summary>
        private Dictionary<string,int> charClasses;
        /// <summary>
        /// Maps each operation name shown in grid column 3 to its numeric value, used the same way
        /// as charClasses.
        /// </summary>
        private Dictionary<string,int> charOpers;
        /// <summary>
        /// Fixed list of Unicode blocks in the same order as the block combo items, so currentBlock
        /// indexes both.
        /// </summary>
        private List<CharacterBlock> characterBlocks;
        private ParseToolForm mainForm;
        /// <summary>
        /// Source of character existence, names, control-character tests and the row position of a
        /// code point within a block.
        /// </summary>
        private UnicodeInfo unicodeData;

        //*************************************************************
        //
        // PUBLIC FUNCTIONS

        #region Public Functions

        //=============================================================
        // ChopTableEditor()
        //
        // Constructor
        //
        public ChopTableEditor()
        {
            // Starts with no file, the first block, the smallest glyph size and dataWritten true,
            // so a fresh editor reports nothing to save and FileIsOpen is false.
            currentBlock = 0;
            glyphFontSize = 10;
            dataWritten = true;
            newChop = false;
            searchFromTop = false;
            matchWholeWord = false;

            needQKBReload = false;
            fileName = "";
            fileDesc = "";
            fileLongDesc = "";
            lastError = "";
            searchString = "";
        }

        //=============================================================
        // DataChanged()
        //
        // Fires when the Chopper has been changed
        //
        public event EventHandler DataChanged;

        //=============================================================
        // ChopChanged()
        //
        // Fires when the Chop Table has been changed
        //
        public event EventHandler ChopChanged;

        //=============================================================
        // BlueFusion()
        //
        // BlueFusion object property
        //
        public BlueFusionEdit BlueFusion
        {
            set
            {
                // Stores the helper that fronts the loaded chop table. It must be set before
                // Initialize, which asks it for the classification and operation names.
                blueFusionHelper = value;
            }
        }

        //=============================================================
        // MainForm()
        //
        // ParseToolForm object property
        //
        public ParseToolForm MainForm
        {
            set
            {
                // Must be set before Initialize, which wires handlers to the form's buttons, menus
                // and grids.
                mainForm = value;
            }
        }

        //=============================================================
        // DataWritten()
        //
        // DataWritten read-only property
        //
        public bool DataWritten
        {
            get
            {
                return dataWritten;
            }
        }

        //=============================================================
        // LastError()
        //
        // Last error message property
        //
        public string LastError
        {
            get
            {
                return lastError;
            }
        }

        //=============================================================
        // NeedQKBReload()
        //
        // Need to reload the QKB object
        //
        public bool NeedQKBReload
        {
            set
            {
                needQKBReload = value;
            }
            get
            {
                return needQKBReload;
            }
        }

        //=============================================================
        // FileName()
        //
        // FileName
        //
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        //=============================================================
        // FileDescription()
        //
        // FileDescription
        //
        public string FileDescription
        {
            get
            {
                return fileDesc;
            }
            set
            {
                fileDesc = value;
            }
        }

        //=============================================================
        // FileLongDescription()
        //
        // FileLongDescription
        //
        public string FileLongDescription
        {
            get
            {
                return fileLongDesc;
            }
            set
            {
                fileLongDesc = value;
            }
        }

        //=============================================================
        // FileIsOpen()
        //
        // Query to see if the file is open
        //
        public bool FileIsOpen
        {
            get
            {
                // A new chopper counts as open even though fileName stays empty until its first
                // save.
                if(newChop || fileName.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        //=============================================================
        // SearchString()
        //
        // SearchString
        //
        public string SearchString
        {
            get
            {
                return searchString;
            }
        }

        //=============================================================
        // Initialize()
        //
        // Called on form load to initialize the editor
        //
        public void Initialize()
        {
            // Every control handler is attached here once. Calling Initialize a second time would
            // attach each handler again and run it twice per event.
            mainForm.buttonChangeChopper.Click += ChangeChopper;
            mainForm.buttonSaveChopper.Click += SaveChopper;
            mainForm.UnicodeBlocksCombo.SelectionChangeCommitted += UnicodeBlockSelectionChanged;
            mainForm.GrowFont.Click += GrowFont_Click;
            mainForm.ShrinkFont.Click += ShrinkFont_Click;
            mainForm.OptionsImpSep.Click += OptionsImpSep_Click;
            mainForm.OptionsDisableChopTable.Click += OptionsDisableChopTable_Click;
            mainForm.OptionsDisableChopRules.Click += OptionsDisableChopRules_Click;
            mainForm.ChopTableGrid.CurrentCellDirtyStateChanged +=
                ChopTableGrid_CurrentCellDirtyStateChanged;
            mainForm.ChopTableGrid.CellValueChanged += ChopTableGrid_CellValueChanged;

            // The font buttons stay disabled until SetTableFont runs SetFontButtonState for a
            // filled grid on the chopper tab.
            glyphFontSize = 10;
            mainForm.GrowFont.Enabled = false;
            mainForm.ShrinkFont.Enabled = false;

            // Populate class and oper tables for this chopper
            List<ClassOperInfo> classOperInfo = new List<ClassOperInfo>();
            // Grid column 2 is the classification combo. Its items and charClasses are filled from
            // the same list, so every item the user can pick has a value. Dictionary.Add throws if
            // two entries share a name.
            charClasses = new Dictionary<string,int>();
            DataGridViewComboBoxColumn classCol =
                (DataGridViewComboBoxColumn)mainForm.ChopTableGrid.Columns[2];
            classCol.Items.Clear();
            blueFusionHelper.GetCharacterClassifications(classOperInfo);
            foreach(ClassOperInfo coi in classOperInfo)
            {
                charClasses.Add(coi.name, coi.value);
                classCol.Items.Add(coi.name);
            }

            // Column 3, the operation combo, is filled the same way from the helper's operation
            // list into charOpers.
            charOpers = new Dictionary<string,int>();
            DataGridViewComboBoxColumn operCol =
                (DataGridViewComboBoxColumn)mainForm.ChopTableGrid.Columns[3];
            operCol.Items.Clear();
            blueFusionHelper.GetCharacterOperations(classOperInfo);
            foreach(ClassOperInfo coi in classOperInfo)
            {
                charOpers.Add(coi.name, coi.value);
                operCol.Items.Add(coi.name);
            }

            // Blocks must exist before any grid fill, because FillCharacterTable and SetTableFont
            // index characterBlocks by currentBlock.
            unicodeData = new UnicodeInfo();
            InitializeCharacterBlocks();

            mainForm.AddChopFlagButton.Click += AddChopFlag_Click;
            mainForm.DeleteChopFlagButton.Click += DeleteChopFlag_Click;
            mainForm.AddChopRuleButton.Click += AddChopRule_Click;
            mainForm.EditChopRuleButton.Click += EditChopRule_Click;
            mainForm.DeleteChopRuleButton.Click += DeleteChopRule_Click;
            mainForm.MoveChopRuleUpButton.Click += MoveChopRuleUp_Click;
            mainForm.MoveChopRuleDownButton.Click += MoveChopRuleDown_Click;
            mainForm.ChopFlagsGrid.SelectionChanged += ChopFlagsGrid_SelectionChanged;
            mainForm.ChopRulesGrid.SelectionChanged += ChopRulesGrid_SelectionChanged;
            mainForm.ChopRulesGrid.CellContentDoubleClick += ChopRulesGrid_CellContentDoubleClick;

            UpdateRulesTabState();
        }
        
        //=============================================================
        // ReloadClassifications()
        //
        // Utility to get the latest classification info from the bfs file.
        //
        public void ReloadClassifications()
        {
            // Populate class and oper tables for this chopper
            List<ClassOperInfo> classOperInfo = new List<ClassOperInfo>();
            // Rebuilds both name maps and combo item lists exactly as Initialize does, replacing
            // the old maps. Grid cells keep their current text, and later lookups throw
            // KeyNotFoundException for any text that is missing from the new maps.
            charClasses = new Dictionary<string,int>();
            DataGridViewComboBoxColumn classCol =
                (DataGridViewComboBoxColumn)mainForm.ChopTableGrid.Columns[2];
            classCol.Items.Clear();
            blueFusionHelper.GetCharacterClassifications(classOperInfo);
            foreach(ClassOperInfo coi in classOperInfo)
            {
                charClasses.Add(coi.name, coi.value);
                classCol.Items.Add(coi.name);
            }

            charOpers = new Dictionary<string,int>();
            DataGridViewComboBoxColumn operCol =
                (DataGridViewComboBoxColumn)mainForm.ChopTableGrid.Columns[3];
            operCol.Items.Clear();
            blueFusionHelper.GetCharacterOperations(classOperInfo);
            foreach(ClassOperInfo coi in classOperInfo)
            {
                charOpers.Add(coi.name, coi.value);
                operCol.Items.Add(coi.name);
            }
        }

        //=============================================================
        // StringIsChopperNumber()
        //
        // Checks if val is only composed of characters with the
        // number classification
        //
        public bool StringIsChopperNumber(string val)
        {
            // Each character of val is matched against the glyph text in column 1 of the rows now
            // in the grid, so only the block on screen is consulted. A character found in no row
            // leaves the result unchanged. A matched row whose classification value is not 3 makes
            // the result false, and it never turns true again. An empty val returns true.
            bool result = true;

            foreach(char c in val)
            {
                string charStr = "";
                charStr += c;

                for(int i = 0; i < mainForm.ChopTableGrid.RowCount; i++)
                {
                    string curChar =
                        mainForm.ChopTableGrid.Rows[i].Cells[1].FormattedValue.ToString();
                    if(charStr == curChar)
                    {
                        if(charClasses[mainForm.ChopTableGrid.Rows[i].Cells[2].Value.ToString()] != 3)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        //=============================================================
        // FileNew()
        //
        // Creates a new Chop Table
        //
        public bool FileNew()
        {
            // Clears the error and search text, then closes any loaded table before asking the
            // helper for a fresh one. On failure lastError carries the helper's message and
            // nothing is left loaded.
            lastError = "";
            searchString = "";

            // Close the chopper
            CloseChopTable();

            // Start new one
            string errMsg;
            if(!blueFusionHelper.NewChopTable(out errMsg))
            {
                lastError = "Error occurred while creating Chop Table:\n\n" + errMsg;
                return false;
            }

            // Set default locale info
            blueFusionHelper.UpdateChopTableLocaleInfo();

            // Reset key variables
            fileName = "";
            fileDesc = "";
            fileLongDesc = "";
            // Rebuilds the grid for the current block and fills it with the new table's class and
            // operation values, then resets the three option items to match a fresh table.
            FillCharacterTable();
            SetCurrentChopTableData();
            mainForm.OptionsImpSep.Checked = false;
            mainForm.OptionsDisableChopTable.Checked = false;
            mainForm.OptionsDisableChopRules.Checked = false;

            // newChop together with SetDataChanged marks the empty table unsaved, so CheckSave and
            // ChangeChopper ask for a save before it is dropped.
            newChop = true;
            mainForm.SetText(mainForm.textBoxChopper,
                     Resources.NewChopperNamePlaceholder, true);
            mainForm.SetChopperLibButtonState(true);
            SetDataChanged();
            UpdateRulesTabState();

            return true;
        }

        //=============================================================
        // FileOpen()
        //
        // Opens an exisitng Chop Table file
        //
        public bool FileOpen(string fileName, string fileDesc)
        {
            // fileName is set before LoadFile because LoadFile opens the table by that field. A
            // blank description is looked up from the vault, and the long description is always
            // fetched.
            lastError = "";
            searchString = "";

            this.fileName = fileName;
            VaultAccess vaultDLL = new VaultAccess();
            if(fileDesc.Length == 0)
            {
                this.fileDesc = vaultDLL.GetQKBFileDesc(fileName, blueFusionHelper);
            }
            else
            {
                this.fileDesc = fileDesc;
            }
            fileLongDesc = vaultDLL.GetQKBFileLongDesc(fileName, blueFusionHelper);

            // On failure the name fields are cleared so no half-opened file name lingers. LoadFile
            // has already put the reason in lastError.
            if(!LoadFile())
            {
                this.fileName = "";
                this.fileDesc = "";
                fileLongDesc = "";
                return false;
            }
            mainForm.SetText(mainForm.textBoxChopper, this.fileDesc, false);
            mainForm.SetChopperLibButtonState(false);
            UpdateRulesTabState();

            return true;
        }

        //=============================================================
        // FileClose()
        //
        // Closes the Chop Table file
        //
        public void FileClose()
        {
            CloseChopTable();
        }

        //=============================================================
        // FileSave()
        //
        // Saves an existing Chop Table file
        //
        public bool FileSave()
        {
            // With nothing pending it succeeds without writing. A new chopper goes through
            // FileSaveAs with its own name so the file is created; an existing one is written in
            // place by SaveData(true).
            if(dataWritten)
                return true;

            if(fileName.Length == 0)
            {
                MessageBox.Show("No Chopper file name", Resources.AppTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if(newChop)
                return FileSaveAs(fileName, fileDesc, fileLongDesc);
            else
                return SaveData(true);
        }

        //=============================================================
        // FileSaveAs()
        //
        // Saves a new Chop Table file
        //
        public bool FileSaveAs(string fileName, string fileDesc, string fileLongDesc)
        {
            // Clearing dataWritten forces SaveData to write even when nothing was edited, so a
            // save under a new name always produces the file. The old names are kept to restore if
            // the write fails.
            dataWritten = false;
            string oldFileName = this.fileName;
            string oldFileDesc = this.fileDesc;
            string oldFileLongDesc = this.fileLongDesc;

            // If we are saving an existing file, we need to make sure
            // the tmp-edit file from before is deleted.  We do that
            // by closing the Chop Table prior to saving it.
            if(!newChop && !this.fileName.Equals(fileName,
                                                 StringComparison.CurrentCultureIgnoreCase))
            {
                // For an existing chopper saved under another name, the comparison ignores case,
                // so the same name in a different case keeps the current table open.
                blueFusionHelper.CloseChopTable();
            }

            // If the file of a new chopper already exists, it must not
            // be removed when the save fails.
            bool deleteFile = true;
            // When a new chopper's target file already exists, the failure paths below leave that
            // file in place instead of removing it.
            if(newChop && System.IO.File.Exists(fileName))
                deleteFile = false;

            // Split up filename and path
            string fpath, filen;
            // Splits at the last backslash. For example, dir\sub\name.ext gives fpath dir\sub and
            // filen name.ext, and a bare name gives an empty path.
            int delimPos = fileName.LastIndexOf('\\');
            if(delimPos == -1)
            {
                fpath = "";
                filen = fileName;
            }
            else
            {
                fpath = fileName.Substring(0, delimPos);
                filen = fileName.Substring(delimPos + 1);
            }

            // Start new one
            string errMsg;
            // Creates the target file and makes it the table being edited. If that fails for a new
            // chopper, the file is removed through the vault dialog (unless it existed before) and
            // the helper table is closed. An existing chopper keeps its state.
            if(!blueFusionHelper.EditNewChopTable(fpath, filen, out errMsg))
            {
                MessageBox.Show("An error occurred while creating the Chop Table file:\n\n" + errMsg,
                                Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if(newChop)
                {
                    if(deleteFile)
                    {
                        errMsg = "";
                        dfgDialogsCOMLib.VaultDialogClass vault =
                            new dfgDialogsCOMLib.VaultDialogClass();
                        vault.RootFolder = blueFusionHelper.GetLoadedPath();
                        vault.RemoveVaultFile(fileName, ref errMsg);
                    }
                    blueFusionHelper.CloseChopTable();
                }
                return false;
            }

            // Set file info
            this.fileName = fileName;
            // The names switch to the target before SaveData, so the vault info written with the
            // table carries the new description.
            this.fileDesc = fileDesc;
            this.fileLongDesc = fileLongDesc;
            if(newChop)
            {
                // Set default locale info
                blueFusionHelper.UpdateChopTableLocaleInfo();
            }

            // On a failed write the helper table is closed and the old names restored. A new
            // chopper's created file is removed, while an existing chopper reopens its original
            // file for editing. dataWritten stays false, so the changes remain pending.
            if(!SaveData(true))
            {
                // Restore original file info
                blueFusionHelper.CloseChopTable();
                this.fileName = oldFileName;
                this.fileDesc = oldFileDesc;
                this.fileLongDesc = oldFileLongDesc;
                // Open the original file again
                if(newChop)
                {
                    if(deleteFile)
                    {
                        errMsg = "";
                        dfgDialogsCOMLib.VaultDialogClass vault =
                            new dfgDialogsCOMLib.VaultDialogClass();
                        vault.RootFolder = blueFusionHelper.GetLoadedPath();
                        vault.RemoveVaultFile(fileName, ref errMsg);
                    }
                }
                else
                    blueFusionHelper.EditChopTable(this.fileName, out errMsg);
                return false;
            }

            return true;
        }

        //=============================================================
        // CheckSave()
        //
        // Check that save has already happend
        //
        public bool CheckSave()
        {
            // Returns true when nothing is pending or when the save the user accepted succeeded;
            // Cancel returns false. It first selects main tab index 2 so the user sees the chopper
            // being asked about.
            if(!dataWritten)
            {
                mainForm.ParseToolTab.SelectTab(2);
                if(newChop)
                {
                    // A new chopper has no file to overwrite, so only OK or Cancel is offered, and
                    // OK goes to SaveChopper.
                    DialogResult result = MessageBox.Show(
                        "The chopper has changes that must be saved now.",
                        Resources.AppTitle, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning);
                    if(result == DialogResult.OK)
                    {
                        SaveChopper();
                        return dataWritten;
                    }
                    else if(result == DialogResult.Cancel)
                        return false;
                }
                else
                {
                    // Yes overwrites the current file through FileSave, and No goes to SaveChopper
                    // instead. Either way the answer is whether dataWritten ended up true.
                    DialogResult result = MessageBox.Show(
                        "The chopper has changes that must be saved.  " +
                        "Overwrite existing file '" + fileDesc + "'?",
                        Resources.AppTitle, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning);
                    if(result == DialogResult.Yes)
                    {
                        FileSave();
                        return dataWritten;
                    }
                    else if(result == DialogResult.No)
                    {
                        SaveChopper();
                        return dataWritten;
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        //*************************************************************
        //
        // EVENTS

        #region Events

        //=============================================================
        // ChangeChopper()
        //
        // Let's the user select a new Chopper
        //
        public void ChangeChopper(object sender, EventArgs e)
        {
            // If our file isn't saved we need to ask if they want to save
            if(!dataWritten)
            {
                // Cancel keeps the current chopper. Yes saves it, through SaveChopper for a new
                // one or SaveData(true) in place otherwise, and the switch is abandoned if changes
                // are still pending afterwards. No drops the changes and continues.
                DialogResult result;
                result = MessageBox.Show("The currently selected chopper has unsaved "
                                         + "changes.  Do you want to save it before "
                                         + "choosing another chopper?",
                                         Resources.AppTitle, MessageBoxButtons.YesNoCancel,
                                         MessageBoxIcon.Warning);

                if(result == DialogResult.Cancel)
                    return;
                else if(result == DialogResult.Yes)
                {
                    if(newChop)
                        SaveChopper();
                    else
                        SaveData(true);
                    if(!dataWritten)
                        return;
                }
            }

            mainForm.Cursor = Cursors.WaitCursor;

            // The library dialog gets CloseCurrentFile to release the loaded table and
            // CheckCanEdit to test that a chosen file opens for editing. IsOldFileExist tells it
            // whether a file name is currently set.
            ChooseLibraryDlg ChooseLibraryDlg = new ChooseLibraryDlg();
            ChooseLibraryDlg.Type = ChooseLibraryDlg.LibraryType.Chopper;
            ChooseLibraryDlg.BlueFusion = blueFusionHelper;
            ChooseLibraryDlg.FileDesc = mainForm.GetText(mainForm.textBoxChopper);
            ChooseLibraryDlg.IsOldFileExist = (this.FileName.Length > 0);
            ChooseLibraryDlg.FreeCurrentFileEventHandler = this.CloseCurrentFile;
            ChooseLibraryDlg.CheckCanEditHandler = this.CheckCanEdit;

            DialogResult res = ChooseLibraryDlg.ShowDialog();
            mainForm.Cursor = Cursors.Default;
            if(res != DialogResult.OK)
                return;

            // For an existing file, ClearChopTable only resets this editor's names, state and
            // grid. FileOpen then loads the chosen file, and the empty grid makes LoadFile rebuild
            // the rows.
            if(ChooseLibraryDlg.NewFile)
            {
                mainForm.SetText(mainForm.textBoxChopper,
                                 Resources.NewChopperNamePlaceholder, true);
                FileNew();
            }
            else
            {
                ClearChopTable();
                string fileName = GetFileNameFromDesc(ChooseLibraryDlg.FileDesc);
                FileOpen(fileName, ChooseLibraryDlg.FileDesc);
            }
        }

        //=============================================================
        // SaveChopper()
        //
        // Saves the chopper
        //
        public void SaveChopper(object sender, EventArgs e)
        {
            SaveChopper();
        }

        //=============================================================
        // UnicodeBlockSelectionChanged()
        //
        // Called when user selects a new Unicode block
        //
        private void UnicodeBlockSelectionChanged(object sender, EventArgs e)
        {
            UnicodeBlockSelectionChanged();
        }

        //=============================================================
        // UnicodeBlockSelectionChanged()
        //
        // Called when user selects a new Unicode block
        //
        public void UnicodeBlockSelectionChanged()
        {
            // Nothing happens when there is no selection or the block is already shown. The grid
            // holds only the current block, so its values are flushed into the helper with
            // SaveData(false) before the refill. If that check fails, for example on a row with no
            // classification, the combo is set back to the old block.
            int newBlock = mainForm.UnicodeBlocksCombo.SelectedIndex;
            if(newBlock == -1 || newBlock == currentBlock)
                return;

            mainForm.Cursor = Cursors.WaitCursor;
            if(!SaveData(false))
            {
                mainForm.Cursor = Cursors.Default;
                mainForm.UnicodeBlocksCombo.SelectedIndex = currentBlock;
                return;
            }

            // currentBlock must change before the refill, because both fill methods read the block
            // range from it.
            currentBlock = newBlock;
            FillCharacterTable();
            SetCurrentChopTableData();
            mainForm.ChopTableGrid.Focus();

            mainForm.Cursor = Cursors.Default;
        }

        //=============================================================
        // Find()
        //
        // Show the Find dialog
        //
        public void Find()
        {
            // The dialog opens with the previous options and text. A from-top search starts at row
            // 0; otherwise it starts at the current row itself, so a match there is found again.
            FindStringDlg dlg = new FindStringDlg();
            dlg.SearchFromTop = searchFromTop;
            dlg.WholeWordOnly = matchWholeWord;
            dlg.SearchText = searchString;
            if(dlg.ShowDialog() != DialogResult.OK)
                return;

            searchFromTop = dlg.SearchFromTop;
            matchWholeWord = dlg.WholeWordOnly;
            searchString = dlg.SearchText;

            if(searchFromTop)
                FindString(0);
            else
                FindString(mainForm.ChopTableGrid.CurrentCell.RowIndex);
        }

        //=============================================================
        // FindNext()
        //
        // Global find function
        //
        public void FindNext()
        {
            // Starts one row below the current cell so the current match is skipped. It does
            // nothing until a Find has set a search text.
            if(searchString.Length == 0)
                return;

            int curRow = mainForm.ChopTableGrid.CurrentCell.RowIndex;
            FindString(curRow + 1);
        }

        //=============================================================
        // GoTo()
        //
        // Brings up the Go To dialog for going to a specific code point.
        //
        public void GoTo()
        {
            GotoCode dlg = new GotoCode();
            // Cell 4 holds the code point boxed as a uint, as FillCharacterTable stores it, so the
            // cast unboxes it directly.
            dlg.CodePoint = (uint)mainForm.ChopTableGrid.CurrentRow.Cells[4].Value;
            dlg.CodeBlockList = characterBlocks;
            if(dlg.ShowDialog() == DialogResult.OK)
            {
                Cursor oldCursor = mainForm.Cursor;
                mainForm.Cursor = Cursors.WaitCursor;

                // newBlock ends at the index of the first block containing the code point, or at
                // characterBlocks.Count if none does. For example, 0x00E9 stops at index 1, the
                // block running from 0x0080 to 0x00FF.
                int newBlock = 0;
                foreach(CharacterBlock block in characterBlocks)
                {
                    if(dlg.CodePoint >= block.Start && dlg.CodePoint <= block.End)
                        break;
                    ++newBlock;
                }

                // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the
                // block switch, with its flush and refill, is called directly.
                if(newBlock != currentBlock && newBlock < characterBlocks.Count)
                {
                    mainForm.UnicodeBlocksCombo.SelectedIndex = newBlock;
                    UnicodeBlockSelectionChanged();
                }

                // Selects the first row whose code point is not below the target, so a target with
                // no row of its own lands on the next existing character. Past the end it falls
                // back to the last row. An empty grid leaves newRow at -1, which the bounds check
                // skips.
                int newRow = 0;
                while(newRow < mainForm.ChopTableGrid.RowCount &&
                       dlg.CodePoint > (uint)mainForm.ChopTableGrid.Rows[newRow].Cells[4].Value)
                    ++newRow;

                if(newRow >= mainForm.ChopTableGrid.RowCount)
                    --newRow;

                if(newRow >= 0 && newRow < mainForm.ChopTableGrid.RowCount)
                    mainForm.ChopTableGrid.CurrentCell =
                        mainForm.ChopTableGrid.Rows[newRow].Cells[0];

                mainForm.Cursor = oldCursor;
            }
        }

        //=============================================================
        // GrowFont_Click()
        //
        // Grows the current font
        //
        public void GrowFont_Click(object sender, EventArgs e)
        {
            // Steps of 4 from 10 run 10, 14, 18, 22, 26, and the clamp holds the size at 26 if a
            // step would pass it.
            if(glyphFontSize >= 26)
                return;

            glyphFontSize += 4;
            if(glyphFontSize > 26)
                glyphFontSize = 26;
            SetTableFont();
        }

        //=============================================================
        // ShrinkFont_Click()
        //
        // Shrinks the current font
        //
        public void ShrinkFont_Click(object sender, EventArgs e)
        {
            // Mirrors GrowFont_Click: 26 goes down through 22, 18 and 14 to 10, clamped at 10.
            if(glyphFontSize <= 10)
                return;

            glyphFontSize -= 4;
            if (glyphFontSize < 10)
                glyphFontSize = 10;
            SetTableFont();
        }

        //=============================================================
        // OptionsImpSep_Click()
        //
        // Toggles the Impute Separator option
        //
        public void OptionsImpSep_Click(object sender, EventArgs e)
        {
            // The item's current Checked state goes straight to the helper. ChopChanged tells
            // listeners the table's behaviour changed, and SetDataChanged marks it unsaved.
            blueFusionHelper.SetImpSepFlag(mainForm.OptionsImpSep.Checked);
            if(ChopChanged != null)
                ChopChanged(this, EventArgs.Empty);
            SetDataChanged();
        }

        //=============================================================
        // OptionsDisableChopTable_Click()
        //
        // Toggles the Disable Chop Table option
        //
        public void OptionsDisableChopTable_Click(object sender, EventArgs e)
        {
            // The helper flag is the inverse of the Disable check. Turning this on also unchecks
            // Disable Chop Rules, so the two are never both checked. The helper's rules flag is
            // not touched here; SaveData pushes all three states again.
            blueFusionHelper.SetUseChopTableFlag(!mainForm.OptionsDisableChopTable.Checked);
            if(ChopChanged != null)
                ChopChanged(this, EventArgs.Empty);
            if(mainForm.OptionsDisableChopRules.Checked)
                mainForm.OptionsDisableChopRules.Checked = false;
            mainForm.SetEnableStateChopTabs();
            SetDataChanged();
        }

        //=============================================================
        // OptionsDisableChopRules_Click()
        //
        // Toggles the Disable Chop Rules option
        //
        public void OptionsDisableChopRules_Click(object sender, EventArgs e)
        {
            // Same pattern as the chop table item, with the roles swapped: the rules flag is set
            // from this check and Disable Chop Table is unchecked.
            blueFusionHelper.SetUseChopRulesFlag(!mainForm.OptionsDisableChopRules.Checked);
            if(ChopChanged != null)
                ChopChanged(this, EventArgs.Empty);
            if(mainForm.OptionsDisableChopTable.Checked)
                mainForm.OptionsDisableChopTable.Checked = false;
            mainForm.SetEnableStateChopTabs();
            SetDataChanged();
        }

        //=============================================================
        // AddChopFlag_Click()
        //
        // Adds a user flag
        //
        public void AddChopFlag_Click(object sender, EventArgs e)
        {
            AddFlag dlg = new AddFlag();

            if(dlg.ShowDialog() != DialogResult.OK)
                return;

            // Get the flag string and trim it
            string flag = dlg.FlagText;
            // The flag is trimmed before the duplicate check, so surrounding spaces never make a
            // distinct flag.
            flag = flag.Trim();

            // Add the flag if it's not already added
            int i;
            bool bExists;
            i = AddNewFlag(flag, out bExists);

            // -1 means AddNewFlag could not find the row after sorting, and lastError is shown. A
            // duplicate selects the existing row instead of adding one. Only a real add marks the
            // chopper changed.
            if(i == -1)
                MessageBox.Show(lastError, Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            else if(bExists)
            {
                MessageBox.Show("This flag already exists.", Resources.AppTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                mainForm.ChopFlagsGrid.ClearSelection();
                mainForm.ChopFlagsGrid.Rows[i].Selected = true;
            }
            else
                SetDataChanged();
        }

        //=============================================================
        // DeleteChopFlag_Click()
        //
        // Deletes a user flag
        //
        public void DeleteChopFlag_Click(object sender, EventArgs e)
        {
            if(mainForm.ChopFlagsGrid.SelectedRows.Count == 0)
                return;

            // Only the first selected row is removed.
            mainForm.ChopFlagsGrid.Rows.RemoveAt(mainForm.ChopFlagsGrid.SelectedRows[0].Index);

            SetDataChanged();
        }

        //=============================================================
        // AddChopRule_Click()
        //
        // ADds a chop rule
        //
        public void AddChopRule_Click(object sender, EventArgs e)
        {
            AddEditRule dlg = new AddEditRule(blueFusionHelper);

            if(dlg.ShowDialog() != DialogResult.OK)
                return;

            // Each rule row has eight columns: type, regex, vocabulary, category, prerequisites,
            // output flags, chop mode and notes. A rule is stored as Vocab whenever the dialog is
            // not in regex mode, and the columns of the other kind stay empty.
            string[] vals = new string[8];

            vals[0] = dlg.UseRegex ? "Regex" : "Vocab";
            vals[1] = dlg.UseRegex ? dlg.Regex : "";
            vals[2] = dlg.UseVocab ? dlg.Vocab : "";
            vals[3] = dlg.UseVocab ? dlg.Category : "";
            vals[4] = dlg.Prereq;
            vals[5] = dlg.OutputFlagsAsString;
            vals[6] = dlg.ChopModeAsString;
            vals[7] = dlg.Notes;

            mainForm.ChopRulesGrid.Rows.Add(vals);

            // The row just added is the last one. Each cell's tooltip repeats its text so long
            // values can be read in full.
            DataGridViewRow newRow = mainForm.ChopRulesGrid.Rows[mainForm.ChopRulesGrid.Rows.Count - 1];
            for(int i = 0; i < vals.Length; ++i)
                newRow.Cells[i].ToolTipText = vals[i];

            SetDataChanged();
        }

        //=============================================================
        // EditChopRule_Click()
        //
        // Edits a chop rule
        //
        public void EditChopRule_Click(object sender, EventArgs e)
        {
            if(mainForm.ChopRulesGrid.SelectedRows.Count == 0)
                return;

            AddEditRule dlg = new AddEditRule(blueFusionHelper);

            DataGridViewRow curRow =
                mainForm.ChopRulesGrid.SelectedRows[0];

            // The dialog is filled from the first selected row. The type text in column 0 decides
            // whether the regex or the vocabulary and category fields are loaded.
            dlg.UseRegex = curRow.Cells[0].FormattedValue.ToString().Equals("Regex");
            dlg.UseVocab = curRow.Cells[0].FormattedValue.ToString().Equals("Vocab");
            if(dlg.UseRegex)
                dlg.Regex = curRow.Cells[1].FormattedValue.ToString();
            else
            {
                dlg.Vocab = curRow.Cells[2].FormattedValue.ToString();
                dlg.Category = curRow.Cells[3].FormattedValue.ToString();
            }
            dlg.Prereq = curRow.Cells[4].FormattedValue.ToString();
            dlg.OutputFlagsAsString = curRow.Cells[5].FormattedValue.ToString();
            dlg.ChopModeAsString = curRow.Cells[6].FormattedValue.ToString();
            dlg.Notes = curRow.Cells[7].FormattedValue.ToString();
            
            if(dlg.ShowDialog() != DialogResult.OK)
                return;

            string[] vals = new string[8];

            vals[0] = dlg.UseRegex ? "Regex" : "Vocab";
            vals[1] = dlg.UseRegex ? dlg.Regex : "";
            vals[2] = dlg.UseVocab ? dlg.Vocab : "";
            vals[3] = dlg.UseVocab ? dlg.Category : "";
            vals[4] = dlg.Prereq;
            vals[5] = dlg.OutputFlagsAsString;
            vals[6] = dlg.ChopModeAsString;
            vals[7] = dlg.Notes;

            // SetValues rewrites the row in place, so its position in rule order is kept.
            curRow.SetValues(vals);
            for(int i = 0; i < vals.Length; ++i)
                curRow.Cells[i].ToolTipText = vals[i];

            SetDataChanged();
        }

        //=============================================================
        // DeleteChopRule_Click()
        //
        // Deletes a chop rule
        //
        public void DeleteChopRule_Click(object sender, EventArgs e)
        {
            if(mainForm.ChopRulesGrid.SelectedRows.Count == 0)
                return;

            DataGridViewRow curRow =
                mainForm.ChopRulesGrid.SelectedRows[0];
            // UpdateRulesTabState refreshes the rule buttons, because the selection went with the
            // row.
            mainForm.ChopRulesGrid.Rows.RemoveAt(curRow.Index);
            UpdateRulesTabState();

            SetDataChanged();
        }

        //=============================================================
        // MoveChopRuleUp_Click()
        //
        // Moves a chop rule up
        //
        public void MoveChopRuleUp_Click(object sender, EventArgs e)
        {
            if(mainForm.ChopRulesGrid.SelectedRows.Count == 0)
                return;

            // The row object is removed and reinserted one index higher. Rule order in the grid is
            // the order SaveData hands rules to the helper. Selection is set again on the moved
            // row.
            int curRow = mainForm.ChopRulesGrid.Rows.IndexOf(
                        mainForm.ChopRulesGrid.SelectedRows[0]);

            DataGridViewRow row = mainForm.ChopRulesGrid.Rows[curRow];
            mainForm.ChopRulesGrid.Rows.RemoveAt(curRow);
            mainForm.ChopRulesGrid.Rows.Insert(curRow - 1, row);
            row.Selected = true;

            SetDataChanged();
        }

        //=============================================================
        // MoveChopRuleDown_Click()
        //
        // Moves a chop rule down
        //
        public void MoveChopRuleDown_Click(object sender, EventArgs e)
        {
            if(mainForm.ChopRulesGrid.SelectedRows.Count == 0)
                return;

            // Same as moving up, reinserting one index lower.
            int curRow = mainForm.ChopRulesGrid.Rows.IndexOf(
                        mainForm.ChopRulesGrid.SelectedRows[0]);

            DataGridViewRow row = mainForm.ChopRulesGrid.Rows[curRow];
            mainForm.ChopRulesGrid.Rows.RemoveAt(curRow);
            mainForm.ChopRulesGrid.Rows.Insert(curRow + 1, row);
            row.Selected = true;

            SetDataChanged();
        }

        //=============================================================
        // ChopFlagsGrid_SelectionChanged()
        //
        // Enables or disables the Edit and Delete buttons
        //
        public void ChopFlagsGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateRulesTabState();
        }

        //=============================================================
        // ChopRulesGrid_SelectionChanged()
        //
        // Enables or disables the Edit and Delete buttons
        //
        public void ChopRulesGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateRulesTabState();
        }

        //=============================================================
        // ChopTableGrid_CurrentCellDirtyStateChanged()
        //
        // Save combobox changes
        //
        public void ChopTableGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Combo cells otherwise commit only when the cell is left. Committing on each dirty
            // change makes CellValueChanged fire as soon as a value is picked.
            if(mainForm.ChopTableGrid.IsCurrentCellDirty)
                mainForm.ChopTableGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        //=============================================================
        // ChopTableGrid_CellValueChanged()
        //
        // Update class and op information
        //
        public void ChopTableGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips changes made by code under ignoreCellChange, as well as changes outside the
            // classification (2) and operation (3) columns.
            if(ignoreCellChange || mainForm.ChopTableGrid.CurrentRow == null)
                return;

            if(e.ColumnIndex != 2 && e.ColumnIndex != 3)
                return;

            // The row's code point identifies the character, and both name cells are turned into
            // values through the maps.
            uint codePoint = (uint)mainForm.ChopTableGrid.CurrentRow.Cells[4].Value;
            int charClass = charClasses[mainForm.ChopTableGrid.CurrentRow.Cells[2].Value.ToString()];
            int charOper = charOpers[mainForm.ChopTableGrid.CurrentRow.Cells[3].Value.ToString()];

            // As the message states, operation value 1 is allowed only with classification value
            // 6. A rejected pick is undone: the stored values for this code point are read back
            // from the helper and the matching name is written into the edited column. The table
            // and the unsaved state are left as they were.
            string errMsg;

            // We do not allow trimmed characters to be set to anything but full separators
            if(charOper == 1 && charClass != 6)
            {
                MessageBox.Show("Invalid classification/operation setting - a trimmed character\nmust always be a full separator",
                                Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.GetChopTableMetadataByCodePoint(codePoint, out charClass,
                                                         out charOper, out errMsg);
                if(e.ColumnIndex == 2)
                {
                    foreach(KeyValuePair<string, int> kvp in charClasses)
                    {
                        if(kvp.Value == charClass)
                        {
                            mainForm.ChopTableGrid.CurrentRow.Cells[2].Value = kvp.Key;
                            mainForm.ChopTableGrid.RefreshEdit();
                            break;
                        }
                    }
                }
                else
                {
                    foreach(KeyValuePair<string, int> kvp in charOpers)
                    {
                        if(kvp.Value == charOper)
                        {
                            mainForm.ChopTableGrid.CurrentRow.Cells[3].Value = kvp.Key;
                            mainForm.ChopTableGrid.RefreshEdit();
                            break;
                        }
                    }
                }
                return;
            }

            // An accepted pick is written to the helper at once for this one character, so the
            // table is current even before a block switch or a save.
            SetCharacterInformation(codePoint, charClass, charOper);
            if(ChopChanged != null)
                ChopChanged(this, EventArgs.Empty);
            SetDataChanged();
        }

        //=============================================================
        // ChopRulesGrid_CellContentDoubleClick()
        //
        // Edit chop rule when double clicked
        //
        private void ChopRulesGrid_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on rule content takes the Edit button path, which acts on the
            // selected row.
            EditChopRule_Click(sender, e);
        }   
     
        #endregion


        //=============================================================
        // SetFontButtonState()
        //
        // Disable or enable font grow/shrink buttons.
        //
        public void SetFontButtonState()
        {
            // Both buttons are off when the grid is empty or the main tab is not index 2, the tab
            // CheckSave selects. Otherwise each is enabled unless the size is at its limit of 26
            // or 10.
            if(mainForm.ChopTableGrid.RowCount == 0 ||
               mainForm.ParseToolTab.SelectedIndex != 2)
            {
                mainForm.GrowFont.Enabled = false;
                mainForm.ShrinkFont.Enabled = false;
                return;
            }

            if(glyphFontSize >= 26)
                mainForm.GrowFont.Enabled = false;
            else
                mainForm.GrowFont.Enabled = true;
            if(glyphFontSize <= 10)
                mainForm.ShrinkFont.Enabled = false;
            else
                mainForm.ShrinkFont.Enabled = true;
        }

        //=============================================================
        // SetCharacterInformation
        //
        // Sets the information for the automatic add of new characters
        // to the chopper.  This simplifies the documentation, we don't
        // have to rely on the user to remember to add characters.
        //
        public bool SetCharacterInformation(uint codePoint, int charClass, int charOper)
        {
            // Code points unknown to the Unicode data are refused before anything is written.
            if(!unicodeData.CharExists(codePoint))
            {
                MessageBox.Show("Unknown character code point",
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            string charName;
            // The name stored with the metadata comes from the Unicode data, with a placeholder
            // when it has none.
            unicodeData.GetUnicodeName(codePoint, out charName);
            if(charName == null)
                charName = "Unknown name";

            // A table is created on demand when none is loaded, so a character can be set before
            // any file is opened or created.
            string errMsg;

            // Opens a new Chop Table, if it doesn't already exist
            if(!blueFusionHelper.ChopTableIsLoaded() && !blueFusionHelper.NewChopTable(out errMsg))
            {
                MessageBox.Show("Error occurred while creating Chop Table:\n\n" + errMsg,
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            // This single-character write is bracketed by the Begin and End calls, like the bulk
            // write in SaveData.
            blueFusionHelper.SetChopTableMetadataBegin();

            if(!blueFusionHelper.SetChopTableMetadata(codePoint, charName,
                                              charClass, charOper, out errMsg))
            {
                MessageBox.Show("Error occurred while populating Chop Table memory structure:\n\n" + errMsg,
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            blueFusionHelper.SetChopTableMetadataEnd();

            // Update current view of table
            uint startBlock = characterBlocks[currentBlock].Start;
            // The grid is updated only when the code point lies in the block on screen, for
            // example 0x0041 while Basic Latin (0x0000 to 0x007F) is shown. The cells are written
            // under ignoreCellChange so the cell events do not re-enter.
            uint endBlock = characterBlocks[currentBlock].End;

            // Make sure this character is visible
            if(codePoint >= startBlock && codePoint <= endBlock)
            {
                ignoreCellChange = true;
                int gridRow = unicodeData.GetCharPosInBlock(startBlock, endBlock, codePoint);
                DataGridViewRow outputRow = mainForm.ChopTableGrid.Rows[gridRow];
                foreach(KeyValuePair<string, int> kvp in charClasses)
                {
                    if(kvp.Value == charClass)
                    {
                        outputRow.Cells[2].Value = kvp.Key;
                        break;
                    }
                }
                foreach(KeyValuePair<string, int> kvp in charOpers)
                {
                    if(kvp.Value == charOper)
                    {
                        outputRow.Cells[3].Value = kvp.Key;
                        break;
                    }
                }
                ignoreCellChange = false;
            }
            // Marks unsaved even when the character is outside the visible block, because the
            // helper's table has changed.
            SetDataChanged();
            return true;
        }

        //=============================================================
        // CloseCurrentFile()
        //
        // Close the current file in preparation for loading a different file.
        //
        private void CloseCurrentFile(object sender, EventArgs e)
        {
            // Given to the library dialog so it can release the loaded table: unload, then close,
            // the same pair CloseChopTable uses.
            blueFusionHelper.UnloadChopTable();
            blueFusionHelper.CloseChopTable();
        }

        //=============================================================
        // ClearChopTable()
        //
        // Set all the chop table data back to empty, but do not close
        // the table. This is called when loading a new Chopper.  We
        // are reusing the editor for loading a new chopper.
        //
        private void ClearChopTable()
        {
            // No QKB file is the default
            fileName = "";
            fileDesc = "";
            fileLongDesc = "";

            // Global
            dataWritten = true;

            // Emptying the grid makes the next LoadFile rebuild the rows for the current block.
            // The helper table stays as it is.
            mainForm.ChopTableGrid.Rows.Clear();
        }

        //=============================================================
        // CloseChopTable()
        //
        // Set all the chop table data back to empty and closes the
        // table. This is called when we are opening a different file
        //
        private void CloseChopTable()
        {
            // Close the chop table and free the memory
            blueFusionHelper.UnloadChopTable();
            // Unload runs before close, as in CloseCurrentFile. Then the names, the unsaved state
            // and the grid are reset.
            blueFusionHelper.CloseChopTable();

            // No QKB file is the default
            fileName = "";
            fileDesc = "";
            fileLongDesc = "";

            // Global
            dataWritten = true;

            mainForm.ChopTableGrid.Rows.Clear();
        }

        //=============================================================
        // SaveData()
        //
        // Saves the character editor data.  If writeToDisk is true,
        // the data will also be saved to the QKB file
        //
        private bool SaveData(bool writeToDisk)
        {
            string errMsg;
            // No need to write the file if it doesn't change
            if(dataWritten)
                return true;

            // Every row on screen needs a class and an operation. The first gap is reported, its
            // cell focused and the save aborted before anything reaches the helper. Only a disk
            // write then runs HandleFormatChange, which may reopen the table under a new name.
            int i;
            for(i = 0; i < mainForm.ChopTableGrid.RowCount; ++i)
            {
                if(mainForm.ChopTableGrid.Rows[i].Cells[2].Value.ToString().Length == 0)
                {
                    MessageBox.Show("Missing character classification", Resources.AppTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    mainForm.ChopTableGrid.CurrentCell =
                        mainForm.ChopTableGrid.Rows[i].Cells[2];
                    return false;
                }
                else if(mainForm.ChopTableGrid.Rows[i].Cells[3].Value.ToString().Length == 0)
                {
                    MessageBox.Show("Missing character operation", Resources.AppTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    mainForm.ChopTableGrid.CurrentCell =
                        mainForm.ChopTableGrid.Rows[i].Cells[3];
                    return false;
                }
            }

            // If our table is old format, we need to change it for this save.
            if(writeToDisk && !HandleFormatChange())
                return false;

            // Opens a new Chop Table, if it doesn't already exist
            if(!blueFusionHelper.ChopTableIsLoaded() && !blueFusionHelper.NewChopTable(out errMsg))
            {
                MessageBox.Show("Error occurred while creating Chop Table:\n\n" + errMsg,
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            // Need to re-set all options in case we are switching chop tables
            blueFusionHelper.SetImpSepFlag(mainForm.OptionsImpSep.Checked);
            // All three option flags are pushed from the checkboxes again. The table may just have
            // been reopened by HandleFormatChange or created by NewChopTable, and the Disable
            // items' click handlers each update only their own flag.
            blueFusionHelper.SetUseChopRulesFlag(!mainForm.OptionsDisableChopRules.Checked);
            blueFusionHelper.SetUseChopTableFlag(!mainForm.OptionsDisableChopTable.Checked);

            // Save all character info
            blueFusionHelper.SetChopTableMetadataBegin();
            // Only rows of the block on screen are written here. Other blocks reached the helper
            // through this same flush when the user left them, or through SetCharacterInformation.
            int row;
            uint codePoint;
            string charName;
            int charClass;
            int charOper;
            for(row = 0; row < mainForm.ChopTableGrid.RowCount; ++row)
            {
                codePoint = (uint)mainForm.ChopTableGrid.Rows[row].Cells[4].Value;
                charName = mainForm.ChopTableGrid.Rows[row].Cells[0].Value.ToString();
                charClass = charClasses[mainForm.ChopTableGrid.Rows[row].Cells[2].Value.ToString()];
                charOper = charOpers[mainForm.ChopTableGrid.Rows[row].Cells[3].Value.ToString()];

                if(!blueFusionHelper.SetChopTableMetadata(codePoint, charName,
                                                  charClass, charOper, out errMsg))
                {
                    MessageBox.Show("Error occurred while populating Chop Table memory structure:\n\n" + errMsg,
                                    Resources.AppTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return false;
                }
            }
            blueFusionHelper.SetChopTableMetadataEnd();

            // Save initial flags
            string initFlags = "";
            // Initial flags are joined in grid order with a comma and a space, so rows A and B
            // become "A, B", and LoadFile splits on the same separator. An empty flag grid sends
            // an empty string.
            foreach(DataGridViewRow dgvr in mainForm.ChopFlagsGrid.Rows)
            {
                if(dgvr.Index > 0)
                    initFlags += ", ";
                initFlags += dgvr.Cells[0].FormattedValue.ToString();
            }
            blueFusionHelper.SetChopInitFlags(initFlags);

            // Save chop rules
            blueFusionHelper.ClearChopRules();
            // The helper's rule list is cleared and rebuilt in grid order. Mode text maps to
            // ChopMode, and any other text gives ChopNone.
            foreach(DataGridViewRow dgvr in mainForm.ChopRulesGrid.Rows)
            {
                string ruleType = dgvr.Cells[0].FormattedValue.ToString();
                string prereqs = dgvr.Cells[4].FormattedValue.ToString();
                string flags = dgvr.Cells[5].FormattedValue.ToString();
                string mode = dgvr.Cells[6].FormattedValue.ToString();
                string notes = dgvr.Cells[7].FormattedValue.ToString();

                ChopMode chopMode = ChopMode.ChopNone;
                if(mode.Equals("Before"))
                    chopMode = ChopMode.ChopBefore;
                else if(mode.Equals("After"))
                    chopMode = ChopMode.ChopAfter;
                else if(mode.Equals("Both"))
                    chopMode = ChopMode.ChopBoth;

                if(ruleType.Equals("Regex"))
                {
                    string regex = dgvr.Cells[1].FormattedValue.ToString();
                    if(!blueFusionHelper.AddChopRegexRule(regex, prereqs, flags, chopMode, notes))
                    {
                        MessageBox.Show("Error occurred while saving chop rules.",
                                                Resources.AppTitle, MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    // Vocabulary rules hold a display name in the grid; it is turned into a file
                    // name under the QKB path for the helper. The all-categories marker becomes
                    // null. LoadFile performs the reverse conversions.
                    string vocab = dgvr.Cells[2].FormattedValue.ToString();
                    vocab = DFHelpers.ItemNameToFileName(VaultItemTypes.VaultItemTypeVocabulary, vocab,
                        blueFusionHelper.GetQKBPath());
                    string category = dgvr.Cells[3].FormattedValue.ToString();
                    if(category.Equals(AddEditRule.CategoryAll))
                        category = null;
                    if(!blueFusionHelper.AddChopVocabRule(vocab, category, false, prereqs, flags,
                                                  chopMode, notes))
                    {
                        MessageBox.Show("Error occurred while saving chop rules.",
                                                Resources.AppTitle, MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }

            // Set name and description
            blueFusionHelper.SetChopTableVaultInfo(fileDesc, fileLongDesc);

            // Save locale information
            if(!blueFusionHelper.SetChopTableLocaleInfo(out errMsg))
            {
                MessageBox.Show("Error occurred while populating Chop Table memory structure:\n\n" + errMsg,
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            // Only a disk write clears the unsaved state and the new-chopper flag. An in-memory
            // flush leaves both, so the user is still asked to save later. needQKBReload is raised
            // in both cases.
            if(writeToDisk)
            {
                if(!blueFusionHelper.SaveChopTable(out errMsg))
                {
                    MessageBox.Show("Error occurred while saving Chop Table:\n\n" + errMsg,
                                    Resources.AppTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return false;
                }

                dataWritten = true;
                mainForm.SetChopperLibButtonState(false);
                newChop = false;
            }
            needQKBReload = true;

            return true;
        }

        //=============================================================
        // LoadFile()
        //
        // Load the actual Chop Table data based on fileName
        //
        private bool LoadFile()
        {
            // The flag and rule grids are emptied before the open, so a failed open leaves them
            // empty.
            lastError = "";

            // Clears the chopper
            mainForm.ChopFlagsGrid.Rows.Clear();
            mainForm.ChopRulesGrid.Rows.Clear();

            // Opens the Chop Table
            string errMsg;
            if(!blueFusionHelper.EditChopTable(fileName, out errMsg))
            {
                // The helper's message is kept for FileOpen's caller, which reads it through
                // LastError.
                lastError = errMsg;
                return false;
            }

            // Main character editor settings
            mainForm.OptionsImpSep.Checked = blueFusionHelper.GetImpSepFlag();
            // Checkbox states are the inverse of the helper's use flags, matching the Disable
            // captions.
            mainForm.OptionsDisableChopRules.Checked = !blueFusionHelper.GetUseChopRulesFlag();
            mainForm.OptionsDisableChopTable.Checked = !blueFusionHelper.GetUseChopTableFlag();
            mainForm.UnicodeBlocksCombo.Enabled = true;

            // Sets the chopper-specifc information
            if(mainForm.ChopTableGrid.Rows.Count == 0)
                FillCharacterTable();
            // The character grid is rebuilt only when it is empty, as after ClearChopTable or
            // CloseChopTable. Otherwise the current block's rows are reused and only their class
            // and operation cells are refreshed.
            SetCurrentChopTableData();

            string initFlags;
            blueFusionHelper.GetChopInitFlags(out initFlags);
            bool bDummy;
            // Splits the stored string on a comma plus a space, mirroring SaveData's join.
            // AddNewFlag skips repeats and keeps the grid sorted.
            string[] flags = initFlags.Split(new string[]{", "}, StringSplitOptions.None);
            foreach(string flag in flags)
                AddNewFlag(flag, out bDummy);

            // Load chopper rules
            blueFusionHelper.ChopRuleIterBegin();
            // Rules are read with a Begin, HasNext, Get, Next cursor. A failed Get stops the load
            // with a message and returns false, leaving the rules read so far in the grid.
            string prereqs;
            string stateName;
            string regex;
            string vocab;
            string category;
            string flagList;
            ChopMode chopMode;
            string notes;
            ChopRuleType type;

            while(blueFusionHelper.ChopRuleIterHasNext())
            {
                if(!blueFusionHelper.ChopRuleIterGet(out type, out regex, out vocab, out category,
                                             out prereqs, out flagList, out chopMode,
                                             out notes))
                {
                    MessageBox.Show("Error occurred while loading chop rules.",
                                    Resources.AppTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return false;
                }

                // Columns of the other rule kind stay null. A vocabulary file name gets the
                // encrypt extension added before it is turned back into a display name, and a null
                // category shows as the all-categories marker.
                string[] vals = new string[8];

                if(type == ChopRuleType.ChopRegexRule)
                {
                    vals[0] = "Regex";
                    vals[1] = regex;
                }
                else
                {
                    vals[0] = "Vocab";
                    DFHelpers.AddEncryptExtension(ref vocab);
                    vals[2] = DFHelpers.FileNameToItemName(VaultItemTypes.VaultItemTypeVocabulary, vocab,
                        blueFusionHelper.GetQKBPath());
                    if(category != null)
                        vals[3] = category;
                    else
                        vals[3] = AddEditRule.CategoryAll;
                }
                vals[4] = prereqs;
                vals[5] = flagList;
                vals[7] = notes;

                // A mode outside the four known values leaves column 6 empty.
                switch(chopMode)
                {
                    case ChopMode.ChopNone:
                        vals[6] = "None";
                        break;
                    case ChopMode.ChopBefore:
                        vals[6] = "Before";
                        break;
                    case ChopMode.ChopAfter:
                        vals[6] = "After";
                        break;
                    case ChopMode.ChopBoth:
                        vals[6] = "Both";
                        break;
                    default:
                        break;
                }

                mainForm.ChopRulesGrid.Rows.Add(vals);
                blueFusionHelper.ChopRuleIterNext();
            }

            // A completed load is treated as saved and as an existing file.
            dataWritten = true;
            newChop = false;
            return true;
        }

        //=============================================================
        // FillCharacterTable()
        //
        // Fills character metadata table with current block's characters
        //
        private void FillCharacterTable()
        {
            // Rows are added in bulk for the number of existing characters, then filled by walking
            // the block range and skipping code points the Unicode data does not know, so row n
            // holds the n-th existing character. The class and operation cells are left for
            // SetCurrentChopTableData.
            uint startBlock = characterBlocks[currentBlock].Start;
            uint endBlock = characterBlocks[currentBlock].End;

            int numChars = unicodeData.NumCharsInBlock(startBlock, endBlock);
            mainForm.ChopTableGrid.Rows.Clear();
            // An empty block leaves an empty grid and skips the font update.
            if(numChars == 0)
                return;

            mainForm.ChopTableGrid.Rows.Add(numChars);
            SetTableFont();

            int gridRow = 0;

            ignoreCellChange = true;
            for(uint i = startBlock; i <= endBlock; ++i)
            {
                if(unicodeData.CharExists(i))
                {
                    DataGridViewRow outputRow = mainForm.ChopTableGrid.Rows[gridRow];
                    string charName;
                    unicodeData.GetUnicodeName(i, out charName);
                    if(charName == null)
                        charName = "Unknown name";
                    outputRow.Cells[0].Value = charName;
                    // Column 4 keeps the code point as a uint for GoTo, SaveData and the cell
                    // handler; column 5 shows it as text.
                    outputRow.Cells[4].Value = i;
                    // X4 pads to at least four digits: 0x41 shows as 0x0041 and 0x1D11E as
                    // 0x1D11E.
                    outputRow.Cells[5].Value = "0x" + i.ToString("X4");
                    outputRow.Cells[1].Value = GetCharString(i);
                    ++gridRow;
                }
            }
            ignoreCellChange = false;
        }

        //=============================================================
        // SetCurrentChopTableData()
        //
        // Fills char metadata fields with the current chopper's settings
        //
        private void SetCurrentChopTableData()
        {
            // For each existing character in the block, the stored class and operation values are
            // read from the helper, and the first name with each value is selected. Rows are found
            // through GetCharPosInBlock, which has to agree with FillCharacterTable's row order. A
            // failed read stores the message in lastError and stops, leaving later rows as they
            // were.
            uint startBlock = characterBlocks[currentBlock].Start;
            uint endBlock = characterBlocks[currentBlock].End;
            uint i;
            int charClass;
            int charOper;
            string errMsg;
            for(i = startBlock; i <= endBlock; ++i)
            {
                if(unicodeData.CharExists(i))
                {
                    if(!blueFusionHelper.GetChopTableMetadataByCodePoint(i, out charClass,
                                                         out charOper, out errMsg))
                    {
                        lastError = "Error occurred while loading Chop Table:\n\n" + errMsg;
                        return;
                    }
                    int gridRow = unicodeData.GetCharPosInBlock(startBlock, endBlock, i);
                    DataGridViewRow outputRow = mainForm.ChopTableGrid.Rows[gridRow];
                    ignoreCellChange = true;
                    foreach(KeyValuePair<string, int> kvp in charClasses)
                    {
                        if(kvp.Value == charClass)
                        {
                            outputRow.Cells[2].Value = kvp.Key;
                            break;
                        }
                    }
                    foreach(KeyValuePair<string, int> kvp in charOpers)
                    {
                        if(kvp.Value == charOper)
                        {
                            outputRow.Cells[3].Value = kvp.Key;
                            break;
                        }
                    }
                    ignoreCellChange = false;
                }
            }
        }

        //=============================================================
        // HandleFormatChange()
        //
        // When a user tries to save a chop table, if the file is in an
        // older non-encrypted format, we need to ask if we can change
        // the version and extension for this file.
        //
        private bool HandleFormatChange()
        {
            // This can't be an old file
            if(newChop)
                return true;

            // We are not converting an existing file
            if(fileName.EndsWith(ParseToolForm.EncryptExtension, StringComparison.CurrentCultureIgnoreCase))
                return true;

            // A stored answer under the AllowFormatChange setting skips the prompt. Otherwise
            // Cancel aborts the save, Yes and No become Y and N, and the answer is stored only
            // when the user asks to keep it. Any answer but Y, compared without case, blocks the
            // save.
            string answer = DFRegistryAccess.ReadIniFile("Chop Table Editor", "AllowFormatChange");
            if(answer.Length == 0)
            {
                FormatMsgDlg dlg = new FormatMsgDlg();
                dlg.WindowTitle = "Format Change";
                dlg.MessageText = "This Chop Table file will be converted to a new format and will no longer work with versions of dfPower Studio prior to 8.0. Continue anyway?";
                DialogResult res = dlg.ShowDialog();
                if(res == DialogResult.Cancel)
                    return false;
                if(res == DialogResult.Yes)
                    answer = "Y";
                else
                    answer = "N";
                if(dlg.PersistSelection)
                    DFRegistryAccess.WriteIniFile("Chop Table Editor",
                                            "AllowFormatChange", answer);
            }

            // We can't update the table, so error out
            if(!answer.Equals("Y", StringComparison.CurrentCultureIgnoreCase))
            {
                MessageBox.Show("Unable to update Chop Table file format",
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            // The old file is closed, and a new one with the encrypted extension becomes the table
            // being edited. The data itself is written later by SaveData.
            blueFusionHelper.CloseChopTable();

            // Split up filename and path
            string fpath, filen;
            int delimPos = fileName.LastIndexOf('\\');
            if(delimPos == -1)
            {
                fpath = "";
                filen = fileName;
            }
            else
            {
                fpath = fileName.Substring(0, delimPos);
                filen = fileName.Substring(delimPos + 1);
            }
            // The last four characters are replaced, which fits a dot plus a three-letter
            // extension. For example, dir\table.abc gives fpath dir and filen table followed by
            // ParseToolForm.EncryptExtension.
            filen = filen.Substring(0, filen.Length - 4);
            filen += ParseToolForm.EncryptExtension;

            // Start new one
            string errMsg;
            if(!blueFusionHelper.EditNewChopTable(fpath, filen, out errMsg))
            {
                MessageBox.Show("Unable to create new Chop Table file:\n\n" + errMsg,
                                Resources.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            // Delete the old file
            try
            {
                // Deleting the old file is best effort: any exception is ignored and the
                // conversion still reports success.
                System.IO.File.Delete(fileName);
            }
            catch(Exception) { }

            // Save the new file name
            fileName = fileName.Substring(0, fileName.Length - 4);
            // fileName gets the same suffix swap so later saves target the new file. fileDesc is
            // unchanged.
            fileName += ParseToolForm.EncryptExtension;

            return true;
        }

        //=============================================================
        // SetTableFont()
        //
        // Set the table font
        //
        private void SetTableFont()
        {
            // Supplementary blocks, those starting above 0xFFFF, prefer a font for those planes if
            // it is installed. Otherwise the configured data font is tried, then two wide-coverage
            // fallbacks. With none installed the method returns early, leaving the font and the
            // button states unchanged.
            string dataFont = DFHelpers.DFGetDataFontName();
            string fontName;
            if(characterBlocks[currentBlock].Start > 0xffff &&
               DFHelpers.DFIsFontInstalled("Code2001"))
                fontName = "Code2001";
            else if(DFHelpers.DFIsFontInstalled(dataFont))
                fontName = dataFont;
            else if(DFHelpers.DFIsFontInstalled("Code2000"))
                fontName = "Code2000";
            else if(DFHelpers.DFIsFontInstalled("Arial Unicode MS"))
                fontName = "Arial Unicode MS";
            else
                return;

            // Only the glyph column gets the font. Rows are resized to the new height and the grow
            // and shrink buttons refreshed.
            Font newFont = new Font(fontName, glyphFontSize);
            mainForm.ChopTableGrid.Columns[1].DefaultCellStyle.Font = newFont;
            mainForm.ChopTableGrid.AutoResizeRows();
            SetFontButtonState();
        }

        //=============================================================
        // AddNewFlag()
        //
        // Adds a new flag to the table and sorts the table
        // Returns the row index of the new flag or -1 if the flag
        // is invalid
        //
        private int AddNewFlag(string flag, out bool alreadyExists)
        {
            // The comparison is exact and case-sensitive against the displayed text, so X and x
            // are separate flags.
            alreadyExists = false;
            // Make sure the flag doesn't already exist
            foreach(DataGridViewRow dgvr in mainForm.ChopFlagsGrid.Rows)
            {
                if(flag.Equals(dgvr.Cells[0].FormattedValue.ToString()))
                {
                    alreadyExists = true;
                    return dgvr.Index;
                }
            }
            string[] vals = new string[1];
            vals[0] = flag;

            // Sorting moves the new row, so its index is looked up again by text afterwards.
            mainForm.ChopFlagsGrid.Rows.Add(vals);
            mainForm.ChopFlagsGrid.Sort(mainForm.ChopFlagsGrid.Columns[0],
                                  System.ComponentModel.ListSortDirection.Ascending);

            foreach(DataGridViewRow dgvr in mainForm.ChopFlagsGrid.Rows)
            {
                if(dgvr.Cells[0].FormattedValue.ToString().Equals(flag))
                    return dgvr.Index;
            }
            return -1;
        }

        //=============================================================
        // SetDataChanged()
        //
        // Set this class and the parent's unsaved data flags to true, and
        // notify the parent that there has been a change.
        //
        private void SetDataChanged()
        {
            // Marks unsaved, calls the main form's chopper library button state with true (the
            // value FileNew uses and a disk write reverses), then raises DataChanged.
            dataWritten = false;
            mainForm.SetChopperLibButtonState(true);
            if(DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        //=============================================================
        // FindString()
        //
        // Looks for the next occurrence of the find string, from the
        // start row to the end of the table.
        //
        private void FindString(int start)
        {
            // Searches only the name column, from start to the last row, with no wrap-around.
            // IndexOf with a string compares case-sensitively using the current culture. In
            // whole-word mode a hit needs a space or the string edge on both sides, and later hits
            // in the same name are tried. For example, LETTER A fails in LATIN CAPITAL LETTER AE
            // because E follows, but matches LATIN CAPITAL LETTER A.
            int matchPos;
            int matchRow = -1;
            string tableStr;
            for(int i = start; i < mainForm.ChopTableGrid.RowCount; ++i)
            {
                tableStr = mainForm.ChopTableGrid.Rows[i].Cells[0].Value.ToString();
                matchPos = tableStr.IndexOf(searchString);
                while(matchPos != -1)
                {
                    matchRow = i;
                    if(matchWholeWord)
                    {
                        if(matchPos > 0)
                        {
                            if(tableStr[matchPos - 1] != ' ')
                                matchRow = -1;
                        }
                        if((matchPos + searchString.Length) < tableStr.Length)
                        {
                            if(tableStr[matchPos + searchString.Length] != ' ')
                                matchRow = -1;
                        }
                    }
                    if(matchRow != -1)
                        break;
                    else
                        matchPos = tableStr.IndexOf(searchString, matchPos + 1);
                }
                if(matchRow != -1)
                    break;
            }

            if(matchRow != -1)
                mainForm.ChopTableGrid.CurrentCell = mainForm.ChopTableGrid.Rows[matchRow].Cells[0];
            else
                MessageBox.Show("Search string not found", "Find", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
        }

        //=============================================================
        // GetCharString()
        //
        // Gets the unicode string for the passed character hexadecimal
        // code point.
        //
        private string GetCharString(uint codepoint)
        {
            // Control characters show no glyph.
            if(unicodeData.IsCtrlChar(codepoint))
                return "";

            StringBuilder sb = new StringBuilder();

            if(codepoint <= 0xffff)
            {
                char c = (char)codepoint;
                sb.Append(c);
            }
            else
            {
                // Supplementary code points become a UTF-16 surrogate pair. For 0x1D11E, minus is
                // 0xD11E, the high unit is 0x34 | 0xD800 = 0xD834 and the low unit is 0x11E |
                // 0xDC00 = 0xDD1E.
                uint minus = codepoint - 0x10000;
                uint high = (minus >> 10) | 0xd800;
                uint low = (minus & 0x3ff) | 0xdc00;
                sb.Append((char)high);
                sb.Append((char)low);
            }

            return sb.ToString();
        }

        //=============================================================
        // InitializeCharacterBlocks()
        //
        // Create and populate the character blocks object and
        // populate the combobox.
        //
        private void InitializeCharacterBlocks()
        {
            // Populate character blocks
            characterBlocks = new List<CharacterBlock>();
            // Ranges are inclusive from Start to End and listed in ascending order. GoTo takes the
            // first block containing a code point, and SetTableFont uses a Start above 0xFFFF to
            // pick the supplementary font.
            characterBlocks.Add(new CharacterBlock("Basic Latin", 0x0000, 0x007F));
            characterBlocks.Add(new CharacterBlock("Latin-1 Supplement", 0x0080, 0x00FF));
            characterBlocks.Add(new CharacterBlock("Latin Extended-A", 0x0100, 0x017F));
            characterBlocks.Add(new CharacterBlock("Latin Extended-B", 0x0180, 0x024F));
            characterBlocks.Add(new CharacterBlock("IPA Extensions", 0x0250, 0x02AF));
            characterBlocks.Add(new CharacterBlock("Spacing Modifier Letters", 0x02B0, 0x02FF));
            characterBlocks.Add(new CharacterBlock("Combining Diacritical Marks", 0x0300, 0x036F));
            characterBlocks.Add(new CharacterBlock("Greek and Coptic", 0x0370, 0x03FF));
            characterBlocks.Add(new CharacterBlock("Cyrillic", 0x0400, 0x04FF));
            characterBlocks.Add(new CharacterBlock("Cyrillic Supplement", 0x0500, 0x052F));
            characterBlocks.Add(new CharacterBlock("Armenian", 0x0530, 0x058F));
            characterBlocks.Add(new CharacterBlock("Hebrew", 0x0590, 0x05FF));
            characterBlocks.Add(new CharacterBlock("Arabic", 0x0600, 0x06FF));
            characterBlocks.Add(new CharacterBlock("Syriac", 0x0700, 0x074F));
            characterBlocks.Add(new CharacterBlock("Thaana", 0x0780, 0x07BF));
            characterBlocks.Add(new CharacterBlock("Devanagari", 0x0900, 0x097F));
            characterBlocks.Add(new CharacterBlock("Bengali", 0x0980, 0x09FF));
            characterBlocks.Add(new CharacterBlock("Gurmukhi", 0x0A00, 0x0A7F));
            characterBlocks.Add(new CharacterBlock("Gujarati", 0x0A80, 0x0AFF));
            characterBlocks.Add(new CharacterBlock("Oriya", 0x0B00, 0x0B7F));
            characterBlocks.Add(new CharacterBlock("Tamil", 0x0B80, 0x0BFF));
            characterBlocks.Add(new CharacterBlock("Telugu", 0x0C00, 0x0C7F));
            characterBlocks.Add(new CharacterBlock("Kannada", 0x0C80, 0x0CFF));
            characterBlocks.Add(new CharacterBlock("Malayalam", 0x0D00, 0x0D7F));
            characterBlocks.Add(new CharacterBlock("Sinhala", 0x0D80, 0x0DFF));
            characterBlocks.Add(new CharacterBlock("Thai", 0x0E00, 0x0E7F));
            characterBlocks.Add(new CharacterBlock("Lao", 0x0E80, 0x0EFF));
            characterBlocks.Add(new CharacterBlock("Tibetan", 0x0F00, 0x0FFF));
            characterBlocks.Add(new CharacterBlock("Myanmar", 0x1000, 0x109F));
            characterBlocks.Add(new CharacterBlock("Georgian", 0x10A0, 0x10FF));
            characterBlocks.Add(new CharacterBlock("Hangul Jamo", 0x1100, 0x11FF));
            characterBlocks.Add(new CharacterBlock("Ethiopic", 0x1200, 0x137F));
            characterBlocks.Add(new CharacterBlock("Cherokee", 0x13A0, 0x13FF));
            characterBlocks.Add(new CharacterBlock("Unified Canadian Aboriginal Syllabics",
                                            0x1400, 0x167F));
            characterBlocks.Add(new CharacterBlock("Ogham", 0x1680, 0x169F));
            characterBlocks.Add(new CharacterBlock("Runic", 0x16A0, 0x16FF));
            characterBlocks.Add(new CharacterBlock("Tagalog", 0x1700, 0x171F));
            characterBlocks.Add(new CharacterBlock("Hanunóo", 0x1720, 0x173F));
            characterBlocks.Add(new CharacterBlock("Buhid", 0x1740, 0x175F));
            characterBlocks.Add(new CharacterBlock("Tagbanwa", 0x1760, 0x177F));
            characterBlocks.Add(new CharacterBlock("Khmer", 0x1780, 0x17FF));
            characterBlocks.Add(new CharacterBlock("Mongolian", 0x1800, 0x18AF));
            characterBlocks.Add(new CharacterBlock("Limbu", 0x1900, 0x194F));
            characterBlocks.Add(new CharacterBlock("Tai Le", 0x1950, 0x197F));
            characterBlocks.Add(new CharacterBlock("Khmer Symbols", 0x19E0, 0x19FF));
            characterBlocks.Add(new CharacterBlock("Phonetic Extensions", 0x1D00, 0x1D7F));
            characterBlocks.Add(new CharacterBlock("Latin Extended Additional", 0x1E00, 0x1EFF));
            characterBlocks.Add(new CharacterBlock("Greek Extended", 0x1F00, 0x1FFF));
            characterBlocks.Add(new CharacterBlock("General Punctuation", 0x2000, 0x206F));
            characterBlocks.Add(new CharacterBlock("Superscripts and Subscripts", 0x2070, 0x209F));
            characterBlocks.Add(new CharacterBlock("Currency Symbols", 0x20A0, 0x20CF));
            characterBlocks.Add(new CharacterBlock("Combining Diacritical Marks for Symbols",
                                            0x20D0, 0x20FF));
            characterBlocks.Add(new CharacterBlock("Letterlike Symbols", 0x2100, 0x214F));
            characterBlocks.Add(new CharacterBlock("Number Forms", 0x2150, 0x218F));
            characterBlocks.Add(new CharacterBlock("Arrows", 0x2190, 0x21FF));
            characterBlocks.Add(new CharacterBlock("Mathematical Operators", 0x2200, 0x22FF));
            characterBlocks.Add(new CharacterBlock("Miscellaneous Technical", 0x2300, 0x23FF));
            characterBlocks.Add(new CharacterBlock("Control Pictures", 0x2400, 0x243F));
            characterBlocks.Add(new CharacterBlock("Optical Character Recognition", 0x2440, 0x245F));
            characterBlocks.Add(new CharacterBlock("Enclosed Alphanumerics", 0x2460, 0x24FF));
            characterBlocks.Add(new CharacterBlock("Box Drawing", 0x2500, 0x257F));
            characterBlocks.Add(new CharacterBlock("Block Elements", 0x2580, 0x259F));
            characterBlocks.Add(new CharacterBlock("Geometric Shapes", 0x25A0, 0x25FF));
            characterBlocks.Add(new CharacterBlock("Miscellaneous Symbols", 0x2600, 0x26FF));
            characterBlocks.Add(new CharacterBlock("Dingbats", 0x2700, 0x27BF));
            characterBlocks.Add(new CharacterBlock("Miscellaneous Mathematical Symbols-A",
                                            0x27C0, 0x27EF));
            characterBlocks.Add(new CharacterBlock("Supplemental Arrows-A", 0x27F0, 0x27FF));
            characterBlocks.Add(new CharacterBlock("Braille Patterns", 0x2800, 0x28FF));
            characterBlocks.Add(new CharacterBlock("Supplemental Arrows-B", 0x2900, 0x297F));
            characterBlocks.Add(new CharacterBlock("Miscellaneous Mathematical Symbols-B",
                                            0x2980, 0x29FF));
            characterBlocks.Add(new CharacterBlock("Supplemental Mathematical Operators",
                                            0x2A00, 0x2AFF));
            characterBlocks.Add(new CharacterBlock("Miscellaneous Symbols and Arrows",
                                            0x2B00, 0x2BFF));
            characterBlocks.Add(new CharacterBlock("Supplemental Punctuation", 0x2E00, 0x2E7F));
            characterBlocks.Add(new CharacterBlock("CJK Radicals Supplement", 0x2E80, 0x2EFF));
            characterBlocks.Add(new CharacterBlock("Kangxi Radicals", 0x2F00, 0x2FDF));
            characterBlocks.Add(new CharacterBlock("Ideographic Description Characters",
                                            0x2FF0, 0x2FFF));
            characterBlocks.Add(new CharacterBlock("CJK Symbols and Punctuation", 0x3000, 0x303F));
            characterBlocks.Add(new CharacterBlock("Hiragana", 0x3040, 0x309F));
            characterBlocks.Add(new CharacterBlock("Katakana", 0x30A0, 0x30FF));
            characterBlocks.Add(new CharacterBlock("Bopomofo", 0x3100, 0x312F));
            characterBlocks.Add(new CharacterBlock("Hangul Compatibility Jamo", 0x3130, 0x318F));
            characterBlocks.Add(new CharacterBlock("Kanbun", 0x3190, 0x319F));
            characterBlocks.Add(new CharacterBlock("Bopomofo Extended", 0x31A0, 0x31BF));
            characterBlocks.Add(new CharacterBlock("Katakana Phonetic Extensions", 0x31F0, 0x31FF));
            characterBlocks.Add(new CharacterBlock("Enclosed CJK Letters and Months",
                                            0x3200, 0x32FF));
            characterBlocks.Add(new CharacterBlock("CJK Compatibility", 0x3300, 0x33FF));
            characterBlocks.Add(new CharacterBlock("CJK Unified Ideographs Extension A",
                                            0x3400, 0x4DBF));
            characterBlocks.Add(new CharacterBlock("Yijing Hexagram Symbols", 0x4DC0, 0x4DFF));
            characterBlocks.Add(new CharacterBlock("CJK Unified Ideographs", 0x4E00, 0x9FFF));
            characterBlocks.Add(new CharacterBlock("Yi Syllables", 0xA000, 0xA48F));
            characterBlocks.Add(new CharacterBlock("Yi Radicals", 0xA490, 0xA4CF));
            characterBlocks.Add(new CharacterBlock("Hangul Syllables", 0xAC00, 0xD7AF));
            characterBlocks.Add(new CharacterBlock("High Surrogates", 0xD800, 0xDB7F));
            characterBlocks.Add(new CharacterBlock("High Private Use Surrogates",
                                           0xDB80, 0xDBFF));
            characterBlocks.Add(new CharacterBlock("Low Surrogates", 0xDC00, 0xDFFF));
            characterBlocks.Add(new CharacterBlock("Private Use Area", 0xE000, 0xF8FF));
            characterBlocks.Add(new CharacterBlock("CJK Compatibility Ideographs", 0xF900, 0xFAFF));
            characterBlocks.Add(new CharacterBlock("Alphabetic Presentation Forms", 0xFB00, 0xFB4F));
            characterBlocks.Add(new CharacterBlock("Arabic Presentation Forms-A", 0xFB50, 0xFDFF));
            characterBlocks.Add(new CharacterBlock("Variation Selectors", 0xFE00, 0xFE0F));
            characterBlocks.Add(new CharacterBlock("Combining Half Marks", 0xFE20, 0xFE2F));
            characterBlocks.Add(new CharacterBlock("CJK Compatibility Forms", 0xFE30, 0xFE4F));
            characterBlocks.Add(new CharacterBlock("Small Form Variants", 0xFE50, 0xFE6F));
            characterBlocks.Add(new CharacterBlock("Arabic Presentation Forms-B", 0xFE70, 0xFEFF));
            characterBlocks.Add(new CharacterBlock("Halfwidth and Fullwidth Forms", 0xFF00, 0xFFEF));
            characterBlocks.Add(new CharacterBlock("Specials", 0xFFF0, 0xFFFF));
            characterBlocks.Add(new CharacterBlock("Linear B Syllabary", 0x10000, 0x1007F));
            characterBlocks.Add(new CharacterBlock("Linear B Ideograms", 0x10080, 0x100FF));
            characterBlocks.Add(new CharacterBlock("Aegean Numbers", 0x10100, 0x1013F));
            characterBlocks.Add(new CharacterBlock("Old Italic", 0x10300, 0x1032F));
            characterBlocks.Add(new CharacterBlock("Gothic", 0x10330, 0x1034F));
            characterBlocks.Add(new CharacterBlock("Ugaritic", 0x10380, 0x1039F));
            characterBlocks.Add(new CharacterBlock("Deseret", 0x10400, 0x1044F));
            characterBlocks.Add(new CharacterBlock("Shavian", 0x10450, 0x1047F));
            characterBlocks.Add(new CharacterBlock("Osmanya", 0x10480, 0x104AF));
            characterBlocks.Add(new CharacterBlock("Cypriot Syllabary", 0x10800, 0x1083F));
            characterBlocks.Add(new CharacterBlock("Byzantine Musical Symbols", 0x1D000, 0x1D0FF));
            characterBlocks.Add(new CharacterBlock("Musical Symbols", 0x1D100, 0x1D1FF));
            characterBlocks.Add(new CharacterBlock("Tai Xuan Jing Symbols", 0x1D300, 0x1D35F));
            characterBlocks.Add(new CharacterBlock("Mathematical Alphanumeric Symbols",
                                                   0x1D400, 0x1D7FF));
            characterBlocks.Add(new CharacterBlock("CJK Unified Ideographs Extension B",
                                                   0x20000, 0x2A6DF));
            characterBlocks.Add(new CharacterBlock("CJK Compatibility Ideographs Supplement",
                                                   0x2F800, 0x2FA1F));
            characterBlocks.Add(new CharacterBlock("Tags", 0xE0000, 0xE007F));
            characterBlocks.Add(new CharacterBlock("Variation Selectors Supplement", 0xE0100, 0xE01EF));

            // populate character blocks combobox
            mainForm.UnicodeBlocksCombo.Items.Clear();
            // Items are added in list order, so a combo index is a characterBlocks index.
            // Selecting index 0 matches currentBlock's initial value.
            foreach(CharacterBlock cb in characterBlocks)
                mainForm.UnicodeBlocksCombo.Items.Add(cb.Name);

            // Set to the first block
            mainForm.UnicodeBlocksCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Hands the enabling of the flag and rule list buttons to the main form.
        /// </summary>
        private void UpdateRulesTabState()
        {
            mainForm.SetChopListButtonState();
        }

        /// <summary>
        /// Gives the base class this editor's library kind by asking the vault for chop tables.
        /// </summary>
        protected override void GetVaultFile(VaultAccess vault, List<VaultFileInfo> allLibs)
        {
            vault.GetChopTables(allLibs, blueFusionHelper, false);
        }

        /// <summary>
        /// Tests a library entry by opening its file for editing through the helper. On failure the
        /// message goes to both errMsg and lastError.
        /// </summary>
        protected override bool CheckCanEdit(string fileDesc, out string errMsg)
        {
            errMsg = string.Empty;
            if (!blueFusionHelper.EditChopTable(GetFileNameFromDesc(fileDesc), out errMsg))
            {
                lastError = errMsg;
                return false;
            }

            return true;
        }
    }
}
#endregion
