/*
 * Builds a wizard page that collects the settings for reading a fixed-width text file: the input
 * path, record length, rows to skip, row limit, encoding, a truncate option and a grid of field
 * definitions (name, type, start position, length). The Load handler fills the type column and the
 * encoding list, and the buttons add, delete and reorder grid rows, import or export a layout
 * through the COM dialog library, or rebuild the grid from the advanced dialog. After each change
 * to the grid or its selection, SetSpinButtonState is called so the up and down buttons match the
 * selected block. OnWizardNext validates the inputs, stores them in fields that the read-only
 * properties expose, and rebuilds wizInfo.FieldInfo from the grid, so those properties reflect the
 * page only after a successful Next.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    public class WizardFixedWidthFilePage : System.Windows.Forms.UserControl, IPropertyPage
    {
        /// <summary>
        /// Stays 0 (no rows skipped) unless the skip checkbox is checked when OnWizardNext runs;
        /// that method resets it to 0 when the box is unchecked.
        /// </summary>
        private int skipRows = 0;
        /// <summary>
        /// Exposed as MaxOutput; 0 means no limit and is forced by OnWizardNext whenever the
        /// read-rows checkbox is unchecked.
        /// </summary>
        private int rowLimit = 0;
        private int recordLength = 1;
        /// <summary>
        /// Holds an EncodingValue from the encoding list, written by OnWizardNext and also directly
        /// by importButton_Click.
        /// </summary>
        private int encoding = -1;		//-1 is "None" encoding
        /// <summary>
        /// Only importButton_Click changes this, from the layout's USEBOM key; export, the advanced
        /// dialog and the end-of-line adjustment all read it.
        /// </summary>
        private bool useBOM = true;

        /// <summary>
        /// Shared wizard state supplied through the WizardInfo setter; OnWizardNext clears and
        /// refills its FieldInfo list.
        /// </summary>
        private WizardInfo wizInfo;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.ImageList buttonImages;
        private System.Windows.Forms.Button advancedButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.OpenFileDialog openFileDlg;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.DataGridView fieldsGrid;
        private System.Windows.Forms.Label separator1;
        private System.Windows.Forms.Label fieldsLabel;
        private System.Windows.Forms.TextBox readRowsTextBox;
        private System.Windows.Forms.CheckBox readRowsCheckBox;
        private System.Windows.Forms.TextBox skipRowsTextBox;
        private System.Windows.Forms.CheckBox skipRowsCheckBox;
        private System.Windows.Forms.ComboBox encodingList;
        private System.Windows.Forms.Label encodingLabel;
        private System.Windows.Forms.Button fileButton;
        private System.Windows.Forms.TextBox fileTextBox;
        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.Label mainLabel;
        private System.Windows.Forms.Label recLenLabel;
        private System.Windows.Forms.TextBox recLenTextBox;
        private System.Windows.Forms.CheckBox truncCheckBox;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewComboBoxColumn typeColumn;
        private DataGridViewTextBoxColumn startPosColumn;
        private DataGridViewTextBoxColumn lengthColumn;

        public WizardFixedWidthFilePage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region IPropertyPage Members
        /// <summary>
        /// Does nothing on activation, so the controls keep whatever Load and earlier edits left in
        /// them.
        /// </summary>
        public void OnSetActive()
        {
        }

        /// <summary>
        /// Always returns 4, the same value that a successful OnWizardNext returns.
        /// </summary>
        public int OnWizardBack()
        {
            return 4;
        }

        /// <summary>
        /// Checks run in a fixed order: file name, record length, skip rows, row limit, then at
        /// least one field. The first failure shows a message, focuses the offending control and
        /// returns 0. Unchecked options are reset, the encoding is captured and wizInfo.FieldInfo
        /// is rebuilt only after every check passes, so a failed Next leaves the field list as it
        /// was.
        /// </summary>
        public int OnWizardNext()
        {
            if (fileTextBox.Text.Length == 0)
            {
                MessageBox.Show("Please enter an input file name",
                    Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                fileTextBox.Focus();
                return 0;
            }

            // Despite its name, true means no parse has failed, and each catch sets it false. The
            // three checks share it, but every failure returns at once, so a false value never
            // carries into a later check.
            bool valError = true;
            try
            {
                // int.Parse throws on empty, non-numeric or out-of-range text, and the catch below
                // handles it: "abc" is caught there, while "0" parses and then fails the lower
                // bound.
                recordLength = int.Parse(recLenTextBox.Text);
            }
            catch
            {
                valError = false;
            }
            if (valError == false || recordLength < 1)
            {
                // The upper bound is Int32.MaxValue because int.Parse overflows on any larger
                // value and that lands in the catch.
                MessageBox.Show("Please enter an integer between 1 and " + Int32.MaxValue,
                    Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                recLenTextBox.Focus();
                return 0;
            }

            // The text box is parsed only while its checkbox is checked; when unchecked it shows
            // "None", which would never parse.
            if (skipRowsCheckBox.Checked)
            {
                try
                {
                    skipRows = int.Parse(skipRowsTextBox.Text);
                }
                catch
                {
                    valError = false;
                }
                if (valError == false || skipRows < 1)
                {
                    MessageBox.Show("Please enter an integer between 1 and " + Int32.MaxValue,
                        Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    skipRowsTextBox.Focus();
                    return 0;
                }
            }

            if (readRowsCheckBox.Checked)
            {
                try
                {
                    rowLimit = int.Parse(readRowsTextBox.Text);
                }
                catch
                {
                    valError = false;
                }
                if (valError == false || rowLimit < 1)
                {
                    MessageBox.Show("Please enter an integer between 1 and " + Int32.MaxValue,
                        Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    readRowsTextBox.Focus();
                    return 0;
                }
            }

            // AllowUserToAddRows is false, so RowCount counts only real field rows and never an
            // empty new-row placeholder.
            if (fieldsGrid.RowCount == 0)
            {
                MessageBox.Show("Please add at least one field definition",
                    Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                addButton.Focus();
                return 0;
            }

            // The reset happens after validation because skipRows may still hold a value from an
            // earlier successful Next.
            if (skipRowsCheckBox.Checked == false)
            {
                skipRows = 0;
            }

            if (readRowsCheckBox.Checked == false)
            {
                rowLimit = 0;
            }

            int start, length;
            // SelectedIndex -1 means nothing is chosen in the list, and it maps to the same "None"
            // value as the field default.
            if (encodingList.SelectedIndex == -1)
            {
                encoding = -1;	//-1 is "None" encoding
            }
            else
            {
                EncodingInfo thisItem = (EncodingInfo) encodingList.SelectedItem;
                encoding = thisItem.EncodingValue;
            }

            // Create field list
            wizInfo.FieldInfo.Clear();
            // Cells 0 to 3 follow the column order set in InitializeComponent: name, type, start
            // position, length.
            for (int i = 0; i < fieldsGrid.RowCount; i++)
            {
                TextFileFieldInfo newField = new TextFileFieldInfo();
                newField.name = fieldsGrid.Rows[i].Cells[0].Value.ToString();
                newField.type = fieldsGrid.Rows[i].Cells[1].Value.ToString();
                // TryParse sets start or length to 0 on text that does not parse, so a non-numeric
                // cell is stored as 0 and not rejected.
                int.TryParse(fieldsGrid.Rows[i].Cells[2].Value.ToString(), out start);
                int.TryParse(fieldsGrid.Rows[i].Cells[3].Value.ToString(), out length);
                newField.startPos = start;
                newField.length = length;
                wizInfo.FieldInfo.Add(newField);
            }

            return 4;
        }

        /// <summary>
        /// Finishing is never blocked here; all validation runs in OnWizardNext.
        /// </summary>
        public bool OnWizardFinish()
        {
            return true;
        }

        /// <summary>
        /// Write-only. It must be set before OnWizardNext reaches the field list, because that
        /// method clears and refills wizInfo.FieldInfo.
        /// </summary>
        public WizardInfo WizardInfo
        {
            set
            {
                wizInfo = value;
            }
        }

        #endregion

        /// <summary>
        /// Reads the text box directly, so unlike the numeric properties it does not wait for
        /// OnWizardNext.
        /// </summary>
        public string FileName
        {
            get 
            {
                return fileTextBox.Text;
            }
        }

        /// <summary>
        /// Returns the value last parsed by OnWizardNext, which is 1 until then.
        /// </summary>
        public int RecordLength
        {
            get
            {
                return recordLength;
            }
        }

        public int SkipRows
        {
            get
            {
                return skipRows;
            }
        }

        /// <summary>
        /// Returns rowLimit, so 0 means no limit.
        /// </summary>
        public int MaxOutput
        {
            get
            {
                return rowLimit;
            }
        }

        /// <summary>
        /// Reads the checkbox directly; no field caches it.
        /// </summary>
        public bool Truncate
        {
            get
            {
                return truncCheckBox.Checked;
            }
        }

        /// <summary>
        /// Returns -1 for "None"; set by OnWizardNext from the list, or by an import.
        /// </summary>
        public int Encoding
        {
            get
            {
                return encoding;
            }
        }

        public bool UseBOM
        {
            get
            {
                return useBOM;
            }
        }

        /// <summary>
        /// Images are added in the order up, down, delete, so indexes 0, 1 and 2 match the
        /// ImageIndex assignments below.
        /// </summary>
        private void WizardFixedWidthFilePage_Load(object sender, System.EventArgs e)
        {
            buttonImages.Images.Add(FendeVel.ParseTool.Properties.Resources.up);
            buttonImages.Images.Add(FendeVel.ParseTool.Properties.Resources.down);
            buttonImages.Images.Add(FendeVel.ParseTool.Properties.Resources.delete);

            upButton.ImageIndex = 0;
            downButton.ImageIndex = 1;
            deleteButton.ImageIndex = 2;
            
            // Add field types to column
            DataGridViewComboBoxColumn combo = (DataGridViewComboBoxColumn) fieldsGrid.Columns[1];
            // This sets the choices in the type column; addButton_Click fills new rows with
            // "STRING" from this list.
            combo.Items.AddRange("STRING", "INTEGER", "REAL", "DATE (MDY)", "DATE (DMY)", "DATE (YMD)", "BOOLEAN");

            recLenTextBox.Text = "1";

            // The placeholder text and disabled state match the unchecked branch of
            // skipRowsCheckBox_CheckedChanged, which keeps the box in step with the checkbox.
            skipRowsTextBox.Text = "None";
            skipRowsTextBox.Enabled = false;

            readRowsTextBox.Text = "No limit";
            readRowsTextBox.Enabled = false;

            // Each encoding index is wrapped in an EncodingInfo carrying its value and
            // description. The rest of the page compares EncodingValue against these items.
            FileEncoding fileEncoding = new FileEncoding();
            int numEncodings = fileEncoding.GetNumEncodings();
            for (int idx = 0; idx < numEncodings; idx++)
            {
                EncodingInfo item = new EncodingInfo(fileEncoding.GetEncodingVal(idx), fileEncoding.GetEncodingDesc(idx));
                encodingList.Items.Add(item);
            }
            // The first entry is selected so SelectedIndex is not -1 at start, and Next then
            // records that entry's value rather than "None".
            encodingList.SelectedIndex = 0;

            // The grid starts empty, so there is nothing to delete or export. SetSpinButtonState
            // disables up and down because no row is selected.
            deleteButton.Enabled = false;
            exportButton.Enabled = false;
            SetSpinButtonState();
        }

        /// <summary>
        /// Forward slashes become backslashes. If the text contains a backslash or colon but no
        /// dot, it is treated as a folder: "C:\data" becomes InitialDirectory with an empty
        /// FileName. Any other text, such as "C:\data\in.txt", is passed whole as FileName. Cancel
        /// or an empty result leaves the text box unchanged. Setting the text box fires
        /// TextChanged, which re-guesses the encoding.
        /// </summary>
        private void fileButton_Click(object sender, System.EventArgs e)
        {
            string filename = fileTextBox.Text;
            filename = filename.Replace('/', '\\');
            string path = filename;
            string fileBaseName = "";
            if (filename.IndexOfAny(new char[] { '\\', ':' }) != -1 && filename.IndexOf('.') == -1)
            {
                path = "";
                fileBaseName = filename;
            }
            openFileDlg.FileName = path;
            openFileDlg.InitialDirectory = fileBaseName;
            if (openFileDlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            if (openFileDlg.FileName.Length == 0)
            {
                return;
            }
            fileTextBox.Text = openFileDlg.FileName;
        }

        /// <summary>
        /// Places the new field directly after the last row and stretches it to the record length.
        /// With a last row at start 1 and length 10, the new start is 11; with a record length of
        /// 80 the new length is 80 - 11 + 1 = 70. If the result is 0 or less, for example when the
        /// record length text does not parse and maxLength stays 0, the length becomes 255.
        /// </summary>
        private void addButton_Click(object sender, System.EventArgs e)
        {
            int startPos, length, maxLength;
            int.TryParse(recLenTextBox.Text, out maxLength);

            int rowCount = fieldsGrid.RowCount;
            if (rowCount > 0)
            {
                int.TryParse(fieldsGrid.Rows[rowCount - 1].Cells[2].Value.ToString(), out startPos);
                int prevLen;
                int.TryParse(fieldsGrid.Rows[rowCount - 1].Cells[3].Value.ToString(), out prevLen);
                startPos = startPos + prevLen;
                // The sum is 0 only when the last row's start and length both read as 0, for
                // example from unparsable cells; 1 keeps positions one-based.
                if (startPos == 0)
                {
                    startPos = 1;
                }
            }
            else
            {
                startPos = 1;
            }

            length = maxLength - startPos + 1;
            if (length <= 0)
            {
                length = 255;
            }

            string fieldName;

            // RowCount was read before this call, and no placeholder row exists, so the appended
            // row sits at index rowCount.
            fieldsGrid.Rows.Add();
            // The number comes from the row count, not from existing names. With Field1 and Field2
            // present, deleting Field1 and adding a row names the new row Field2 again.
            fieldName = String.Format("Field{0}", rowCount + 1);
            fieldsGrid.Rows[rowCount].Cells[0].Value = fieldName;
            fieldsGrid.Rows[rowCount].Cells[1].Value = "STRING";
            fieldsGrid.Rows[rowCount].Cells[2].Value = startPos.ToString();
            fieldsGrid.Rows[rowCount].Cells[3].Value = length.ToString();
            // Makes the new row current so the user can type its name at once.
            fieldsGrid.CurrentCell = fieldsGrid.Rows[rowCount].Cells[0];

            deleteButton.Enabled = true;
            exportButton.Enabled = true;
            SetSpinButtonState();
        }

        /// <summary>
        /// Selected rows are collected first because removing rows while enumerating
        /// fieldsGrid.Rows would change the collection during the loop. fieldsGrid_KeyDown also
        /// calls this with null arguments.
        /// </summary>
        private void deleteButton_Click(object sender, System.EventArgs e)
        {
            List<DataGridViewRow> list = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in fieldsGrid.Rows)
            {
                if (row.Selected == true)
                {
                    list.Add(row);
                }
            }
            foreach (DataGridViewRow row in list)
            {
                fieldsGrid.Rows.Remove(row);
            }
            // Focus moves to Add before Delete is disabled, so it does not stay on a disabled
            // button.
            if (fieldsGrid.RowCount == 0)
            {
                addButton.Focus();
                exportButton.Enabled = false;
                deleteButton.Enabled = false;
            }
            SetSpinButtonState();
        }

        private void upButton_Click(object sender, System.EventArgs e)
        {
            // Direction 0 moves the selected block up and 1 moves it down. The spin state is
            // refreshed because the block may now touch the top or bottom.
            MoveSelection(0);
            SetSpinButtonState();
        }

        private void downButton_Click(object sender, System.EventArgs e)
        {
            MoveSelection(1);
            SetSpinButtonState();
        }

        /// <summary>
        /// If ReadFieldLayout returns false, nothing changes. Otherwise the RECORDLENGTH, ENCODING
        /// and USEBOM keys are read, the grid is replaced with the layout's fields sorted by start
        /// position, and the record length is derived from the last field when the layout gives
        /// none.
        /// </summary>
        private void importButton_Click(object sender, System.EventArgs e)
        {
            dfgDialogsCOMLib.FileLayoutDialog ds = new dfgDialogsCOMLib.FileLayoutDialogClass();
            if (ds.ReadFieldLayout() == false)
            {
                return;
            }

            ParentForm.Cursor = Cursors.WaitCursor;

            // Stays 0 when the key is missing or does not parse, which triggers the derivation
            // after the fields are loaded.
            int recLength = 0;
            string val = ds.get_KeyValue("RECORDLENGTH");
            if (val.Length > 0)
            {
                int.TryParse(val, out recLength);
            }
            val = ds.get_KeyValue("ENCODING");
            if (val.Length > 0)
            {
                bool isEncodingFound = false;
                // The parsed value goes straight into the encoding field. If no list entry
                // matches, the field becomes -1 while the list shows its first entry; OnWizardNext
                // later overwrites the field from the list.
                int.TryParse(val, out encoding);
                for (int i = 0; i < encodingList.Items.Count; i++)
                {
                    if (((EncodingInfo) encodingList.Items[i]).EncodingValue == encoding)
                    {
                        encodingList.SelectedIndex = i;
                        isEncodingFound = true;
                        break;
                    }
                }
                if (isEncodingFound == false)
                {
                    encoding = -1;
                    encodingList.SelectedIndex = 0;
                }
            }


            val = ds.get_KeyValue("USEBOM");
            if (val.Length > 0)
            {
                // Only "F", in any case, turns BOM use off; any other non-empty value turns it on,
                // and a missing key leaves the current setting.
                if (val.Equals("F", StringComparison.CurrentCultureIgnoreCase))
                    useBOM = false;
                else
                    useBOM = true;
            }

            fieldsGrid.Rows.Clear();
            // Get field info
            int numFields = ds.FieldCount;
            for (int i = 0; i < numFields; i++)
            {
                // This is an insertion sort: each field goes before the first row whose start is
                // greater, or at the end. With rows starting at 1 and 21, a field at 11 lands at
                // index 1. The comparison is strict, so a field with an equal start goes after the
                // existing rows.
                int rowAdd = fieldsGrid.RowCount;
                for (int j = 0; j < fieldsGrid.RowCount; j++)
                {
                    int testNum;
                    int.TryParse(fieldsGrid.Rows[j].Cells[2].Value.ToString(), out testNum);
                    if (ds.get_fieldStartPos(i) < testNum)
                    {
                        rowAdd = j;
                        break;
                    }
                }

                fieldsGrid.Rows.Insert(rowAdd, 1);
                fieldsGrid.Rows[rowAdd].Cells[0].Value = ds.get_fieldName(i);
                fieldsGrid.Rows[rowAdd].Cells[1].Value = ds.get_fieldType(i);
                fieldsGrid.Rows[rowAdd].Cells[2].Value = ds.get_fieldStartPos(i).ToString();
                fieldsGrid.Rows[rowAdd].Cells[3].Value = ds.get_fieldLength(i).ToString();
            }

            if (recLength == 0 && fieldsGrid.RowCount > 0)
            {
                DataGridViewRow myRow = fieldsGrid.Rows[fieldsGrid.RowCount - 1];
                int startPos;
                int.TryParse(myRow.Cells[2].Value.ToString(), out startPos);
                int testLength;
                int.TryParse(myRow.Cells[3].Value.ToString(), out testLength);
                // The derived length is the last field's last position: start 71 with length 10
                // gives 80, before any end-of-line adjustment.
                recLength = startPos + testLength - 1;

                // The file and encoding may change the derived value; the call does nothing when
                // no file name or encoding is set.
                AdjustRecLenForEOL(ref recLength);
            }

            // Written even when it is 0, for example with no key and no fields, and OnWizardNext
            // then rejects it.
            recLenTextBox.Text = string.Format("{0}", recLength);

            if (fieldsGrid.RowCount == 0)
            {
                exportButton.Enabled = false;
            }
            else
            {
                exportButton.Enabled = true;
            }

            // Delete is enabled only if a row is still selected after the grid was rebuilt.
            if (fieldsGrid.SelectedRows.Count == 0)
            {
                deleteButton.Enabled = false;
            }
            else
            {
                deleteButton.Enabled = true;
            }
            SetSpinButtonState();

            ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the current settings and every grid row, in grid order, through the COM dialog,
        /// which performs the write in WriteFieldLayout.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            int start, length;
            string name, type;

            ParentForm.Cursor = Cursors.WaitCursor;

            dfgDialogsCOMLib.FileLayoutDialog ds = new dfgDialogsCOMLib.FileLayoutDialogClass();

            // The text is passed unparsed, so "abc" would be exported as is, and a later import
            // would read it as 0 and derive the length from the fields.
            ds.SetKeyValue("RECORDLENGTH", recLenTextBox.Text);

            int idx = encodingList.SelectedIndex;
            // ENCODING is written only when an entry is selected, so an import of such a layout
            // keeps the current encoding.
            if (idx != -1)
            {
                EncodingInfo thisItem = (EncodingInfo) encodingList.Items[idx];
                ds.SetKeyValue("ENCODING", thisItem.EncodingValue.ToString());
            }

            if (useBOM)
                ds.SetKeyValue("USEBOM", "T");
            else
                ds.SetKeyValue("USEBOM", "F");


            for (int i = 0; i < fieldsGrid.RowCount; i++)
            {
                name = fieldsGrid.Rows[i].Cells[0].Value.ToString();
                type = fieldsGrid.Rows[i].Cells[1].Value.ToString();
                int.TryParse(fieldsGrid.Rows[i].Cells[2].Value.ToString(), out start);
                int.TryParse(fieldsGrid.Rows[i].Cells[3].Value.ToString(), out length);
                ds.AddFixedWidthFieldInfo(name, type, start, length);
            }

            ds.WriteFieldLayout();

            ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sends the file, skip rows, record length, encoding, BOM flag and each field's start and
        /// length (not its name or type) to the advanced dialog. If the dialog is confirmed, the
        /// grid is rebuilt from its results and the record length is recomputed.
        /// </summary>
        private void advancedButton_Click(object sender, EventArgs e)
        {
            int num;
            dfgDialogsCOMLib.AdvancedDialog aw = new dfgDialogsCOMLib.AdvancedDialogClass();

            aw.FileName = fileTextBox.Text;
            if (skipRowsCheckBox.Checked)
            {
                // Text that does not parse leaves num at 0, and negatives are clamped to 0, so the
                // dialog never gets a negative skip count.
                int.TryParse(skipRowsTextBox.Text, out num);
                if (num < 0)
                {
                    num = 0;
                }
                aw.SkipRows = num;
            }
            else
            {
                aw.SkipRows = 0;
            }

            int.TryParse(recLenTextBox.Text, out num);
            // The record length is clamped to at least 1, so text such as "abc" reaches the dialog
            // as 1.
            if (num < 1)
            {
                num = 1;
            }
            aw.RecordLength = num;
            
            if (encodingList.SelectedIndex == -1)
            {
                aw.Encoding = -1;	//-1 is "None" encoding
            }
            else
            {
                EncodingInfo thisItem = (EncodingInfo) encodingList.SelectedItem;
                aw.Encoding = thisItem.EncodingValue;
            }

            aw.UseBOM = useBOM;

            for (int i = 0; i < fieldsGrid.RowCount; i++)
            {
                DataGridViewRow row = fieldsGrid.Rows[i];
                int startPos, length;
                int.TryParse(row.Cells[2].Value.ToString(), out startPos);
                int.TryParse(row.Cells[3].Value.ToString(), out length);

                aw.AddFieldInfo(startPos, length);
            }

            // A false return leaves the grid and record length untouched.
            if (aw.ShowDialog() == false)
            {
                return;
            }

            // Rows are rebuilt from scratch, so earlier field names are lost and replaced with
            // Field1 to FieldN.
            fieldsGrid.Rows.Clear();

            int numFields = aw.FieldCount;
            for (int i = 0; i < numFields; i++)
            {
                fieldsGrid.Rows.Add();
                DataGridViewRow row = fieldsGrid.Rows[i];
                row.Cells[0].Value = String.Format("Field{0}", i + 1);
                row.Cells[1].Value = aw.get_fieldType(i);
                row.Cells[2].Value = String.Format("{0}", aw.get_fieldStartPos(i));
                row.Cells[3].Value = String.Format("{0}", aw.get_fieldLength(i));
            }
            if (numFields > 0)
            {
                // The last field's end position becomes the record length: start 41 with length 40
                // gives 80, before the end-of-line adjustment.
                int recLen = aw.get_fieldStartPos(numFields - 1) + aw.get_fieldLength(numFields - 1) - 1;
                AdjustRecLenForEOL(ref recLen);
                recLenTextBox.Text = String.Format("{0}", recLen);
            }

            if (fieldsGrid.RowCount == 0)
            {
                exportButton.Enabled = false;
            }
            else
            {
                exportButton.Enabled = true;
            }

            if (fieldsGrid.SelectedRows.Count == 0)
            {
                deleteButton.Enabled = false;
            }
            else
            {
                deleteButton.Enabled = true;
            }

            this.SetSpinButtonState();
        }

        /// <summary>
        /// Checking the box fills in "1", the smallest value OnWizardNext accepts. Unchecking it
        /// restores the "None" placeholder that Load sets.
        /// </summary>
        private void skipRowsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (skipRowsCheckBox.Checked)
            {
                skipRowsTextBox.Text = "1";
                skipRowsTextBox.Enabled = true;
                skipRowsTextBox.Focus();
            }
            else
            {
                skipRowsTextBox.Text = "None";
                skipRowsTextBox.Enabled = false;
            }
        }

        private void readRowsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (readRowsCheckBox.Checked)
            {
                // 100 is the starting suggestion and passes the lower bound in OnWizardNext.
                readRowsTextBox.Text = "100";
                readRowsTextBox.Enabled = true;
                readRowsTextBox.Focus();
            }
            else
            {
                readRowsTextBox.Text = "No limit";
                readRowsTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps Delete and the up and down buttons in step with the current selection.
        /// </summary>
        private void fieldsGrid_SelectionChanged(object sender, System.EventArgs e)
        {
            if (fieldsGrid.SelectedRows.Count == 0)
            {
                deleteButton.Enabled = false;
            }
            else
            {
                deleteButton.Enabled = true;
            }
            SetSpinButtonState();
        }

        private void fieldsGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The grid's own row deletion is turned off (AllowUserToDeleteRows is false), so this
            // handler supplies the Delete key. It is skipped while a cell is being edited, so
            // Delete still edits the cell's text.
            if (e.KeyCode == Keys.Delete && fieldsGrid.IsCurrentCellInEditMode == false)
            {
                //deletes the selected rows
                deleteButton_Click(null, null);
            }
        }

        private void fileTextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change, including each keystroke and the path set by fileButton_Click.
            GuessUnicodeEncoding();
        }

        /// <summary>
        /// Finds the first contiguous run of selected rows and stops at the first gap: with rows 1,
        /// 2 and 4 selected, the run is 1 to 2. Up is disabled when the run starts at row 0, and
        /// Down when it ends at the last row. MoveSelection uses the same scan, so the buttons
        /// match what a move would do.
        /// </summary>
        private void SetSpinButtonState()
        {
            // Check to see if selection is contiguous
            int firstIdx = -1;
            int lastIdx = -1;
            // GetFirstRow returns -1 when no row is selected, which ends the loop at once and
            // leaves firstIdx at -1.
            int i = fieldsGrid.Rows.GetFirstRow(System.Windows.Forms.DataGridViewElementStates.Selected);
            while (i != -1)
            {
                if (firstIdx == -1)
                {
                    firstIdx = i;
                    lastIdx = i;
                }
                else
                {
                    if (i != lastIdx + 1)
                        break;
                    lastIdx++;
                }
                i = fieldsGrid.Rows.GetNextRow(i, System.Windows.Forms.DataGridViewElementStates.Selected);
            }

            // No selection
            if (firstIdx == -1)
            {
                // Trying to move from an insensitive button, move the focus somewhere else
                if (upButton.Focused || downButton.Focused)
                {
                    // Focus goes to Add before the buttons are disabled, so keyboard focus is not
                    // left on a disabled control.
                    addButton.Focus();
                }
                upButton.Enabled = false;
                downButton.Enabled = false;
                return;
            }
            // Topmost selected, disable up arrow
            if (firstIdx == 0)
            {
                // Trying to move from an insensitive button, move the focus somewhere else
                if (upButton.Focused)
                {
                    addButton.Focus();
                }
                upButton.Enabled = false;
            }
            else	// Enable up arrow
            {
                upButton.Enabled = true;
            }

            // Bottommost selected, disable down arrow
            if (lastIdx == fieldsGrid.RowCount - 1)
            {
                // Trying to move from an insensitive button, move the focus somewhere else
                if (downButton.Focused)
                {
                    addButton.Focus();
                }
                downButton.Enabled = false;
            }
            else	// Enable down arrow
            {
                downButton.Enabled = true;
            }
        }

        /// <summary>
        /// Moves the first contiguous selected run one row up (0) or down (1) by removing it and
        /// reinserting it, then selects exactly those rows. With rows A B C D and B, C selected,
        /// down gives A D B C and up gives B C A D. Selected rows outside the run are deselected.
        /// </summary>
        private void MoveSelection(int direction)
        {
            int firstIdx = -1;
            int lastIdx = -1;
            List<DataGridViewRow> selList = new List<DataGridViewRow>();
            int i = fieldsGrid.Rows.GetFirstRow(System.Windows.Forms.DataGridViewElementStates.Selected);
            while (i != -1)
            {
                if (firstIdx == -1)
                {
                    selList.Add(fieldsGrid.Rows[i]);
                    firstIdx = i;
                    lastIdx = i;
                }
                else
                {
                    if (i != lastIdx + 1)
                        break;
                    selList.Add(fieldsGrid.Rows[i]);
                    lastIdx++;
                }
                i = fieldsGrid.Rows.GetNextRow(i, System.Windows.Forms.DataGridViewElementStates.Selected);
            }

            // Topmost selected
            if (direction == 0 && firstIdx == 0)
                return;

            // Bottommost selected
            if (direction == 1 && (lastIdx == fieldsGrid.RowCount - 1))
                return;

            foreach (DataGridViewRow row in selList)
            {
                fieldsGrid.Rows.Remove(row);
            }

            if (direction == 0)
            {
                // After the removal, index firstIdx - 1 holds the row that was just above the run,
                // so inserting there puts the run before it.
                fieldsGrid.Rows.InsertRange(firstIdx - 1, selList.ToArray());
            }
            else
            {
                // After the removal, the row that was just below the run sits at firstIdx, so
                // inserting at firstIdx + 1 puts the run after it.
                fieldsGrid.Rows.InsertRange(firstIdx + 1, selList.ToArray());
            }

            // Removing and reinserting rows changes the selection, so it is rebuilt from selList.
            foreach (DataGridViewRow row in fieldsGrid.Rows)
            {
                if (selList.Contains(row))
                    row.Selected = true;
                else
                    row.Selected = false;
            }
        }

        /// <summary>
        /// Does nothing when there is no file name or no selected encoding; otherwise DFHelpers
        /// adjusts recLen in place using the file, the encoding value and the BOM flag.
        /// </summary>
        private void AdjustRecLenForEOL(ref int recLen)
        {
            if (fileTextBox.Text.Length == 0 || encodingList.SelectedIndex == -1)
                return;

            EncodingInfo thisItem = (EncodingInfo) encodingList.SelectedItem;

            DFHelpers.AdjustRecordLengthForEOL(fileTextBox.Text, thisItem.EncodingValue, this.useBOM, ref recLen);
        }

        /// <summary>
        /// Updates the Unicode bits in the combobox based on
        /// the contents of the supplied file.
        /// </summary>
        private void GuessUnicodeEncoding()
        {
            int newEncoding;
            string newFile = fileTextBox.Text;
            if (newFile.Length == 0)
            {
                return;
            }

            newEncoding = FileEncoding.GuessUnicodeEncoding(newFile);
            // -1 means no guess was made, and the current selection is kept. A guessed value with
            // no matching list entry also leaves the selection unchanged.
            if (newEncoding == -1)
                return;

            int numItems = encodingList.Items.Count;
            for (int i = 0; i < numItems; i++)
            {
                if (((EncodingInfo) encodingList.Items[i]).EncodingValue == newEncoding)
                {
                    encodingList.SelectedIndex = i;
                    return;
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds buttonImages, which was created with it; base.Dispose
            // handles the child controls.
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of fieldsGrid.Columns here (name, type, start position, length) sets the
        /// Cells[0] to Cells[3] indexes used throughout the page. AllowUserToAddRows and
        /// AllowUserToDeleteRows are off, so every row change goes through this page's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle startPosColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle lengthColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.addButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.buttonImages = new System.Windows.Forms.ImageList(this.components);
            this.advancedButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.deleteButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.fieldsGrid = new System.Windows.Forms.DataGridView();
            this.separator1 = new System.Windows.Forms.Label();
            this.fieldsLabel = new System.Windows.Forms.Label();
            this.readRowsTextBox = new System.Windows.Forms.TextBox();
            this.readRowsCheckBox = new System.Windows.Forms.CheckBox();
            this.skipRowsTextBox = new System.Windows.Forms.TextBox();
            this.skipRowsCheckBox = new System.Windows.Forms.CheckBox();
            this.encodingList = new System.Windows.Forms.ComboBox();
            this.encodingLabel = new System.Windows.Forms.Label();
            this.fileButton = new System.Windows.Forms.Button();
            this.fileTextBox = new System.Windows.Forms.TextBox();
            this.fileLabel = new System.Windows.Forms.Label();
            this.mainLabel = new System.Windows.Forms.Label();
            this.recLenLabel = new System.Windows.Forms.Label();
            this.recLenTextBox = new System.Windows.Forms.TextBox();
            this.truncCheckBox = new System.Windows.Forms.CheckBox();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.startPosColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).BeginInit();
            this.SuspendLayout();
            this.addButton.Location = new System.Drawing.Point(442, 185);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(42, 23);
            this.addButton.TabIndex = 16;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // upButton
            // 
            this.upButton.ImageList = this.buttonImages;
            this.upButton.Location = new System.Drawing.Point(442, 214);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(24, 23);
            this.upButton.TabIndex = 17;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // buttonImages
            // 
            this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
            this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // advancedButton
            // 
            this.advancedButton.Location = new System.Drawing.Point(361, 321);
            this.advancedButton.Name = "advancedButton";
            this.advancedButton.Size = new System.Drawing.Size(75, 23);
            this.advancedButton.TabIndex = 22;
            this.advancedButton.Text = "Ad&vanced...";
            this.advancedButton.UseVisualStyleBackColor = true;
            this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point(280, 321);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(75, 23);
            this.exportButton.TabIndex = 21;
            this.exportButton.Text = "&Export...";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(199, 321);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 20;
            this.importButton.Text = "I&mport...";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // openFileDlg
            // 
            this.openFileDlg.DefaultExt = "txt";
            this.openFileDlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            // 
            // deleteButton
            // 
            this.deleteButton.ImageList = this.buttonImages;
            this.deleteButton.Location = new System.Drawing.Point(442, 266);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(24, 23);
            this.deleteButton.TabIndex = 19;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // downButton
            // 
            this.downButton.ImageList = this.buttonImages;
            this.downButton.Location = new System.Drawing.Point(442, 240);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(24, 23);
            this.downButton.TabIndex = 18;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // fieldsGrid
            // 
            this.fieldsGrid.AllowUserToAddRows = false;
            this.fieldsGrid.AllowUserToDeleteRows = false;
            this.fieldsGrid.AllowUserToResizeRows = false;
            this.fieldsGrid.BackgroundColor = System.Drawing.Color.White;
            this.fieldsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fieldsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.typeColumn,
            this.startPosColumn,
            this.lengthColumn});
            this.fieldsGrid.Location = new System.Drawing.Point(13, 165);
            this.fieldsGrid.Name = "fieldsGrid";
            this.fieldsGrid.RowHeadersVisible = false;
            this.fieldsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fieldsGrid.Size = new System.Drawing.Size(423, 150);
            this.fieldsGrid.TabIndex = 15;
            this.fieldsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fieldsGrid_KeyDown);
            this.fieldsGrid.SelectionChanged += new System.EventHandler(this.fieldsGrid_SelectionChanged);
            // 
            // separator1
            // 
            this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator1.Location = new System.Drawing.Point(40, 152);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(444, 2);
            this.separator1.TabIndex = 14;
            // 
            // fieldsLabel
            // 
            this.fieldsLabel.AutoSize = true;
            this.fieldsLabel.Location = new System.Drawing.Point(0, 145);
            this.fieldsLabel.Name = "fieldsLabel";
            this.fieldsLabel.Size = new System.Drawing.Size(34, 13);
            this.fieldsLabel.TabIndex = 13;
            this.fieldsLabel.Text = "Fields";
            // 
            // readRowsTextBox
            // 
            this.readRowsTextBox.Location = new System.Drawing.Point(384, 86);
            this.readRowsTextBox.Name = "readRowsTextBox";
            this.readRowsTextBox.Size = new System.Drawing.Size(100, 20);
            this.readRowsTextBox.TabIndex = 12;
            // 
            // readRowsCheckBox
            // 
            this.readRowsCheckBox.AutoSize = true;
            this.readRowsCheckBox.Location = new System.Drawing.Point(239, 88);
            this.readRowsCheckBox.Name = "readRowsCheckBox";
            this.readRowsCheckBox.Size = new System.Drawing.Size(139, 17);
            this.readRowsCheckBox.TabIndex = 11;
            this.readRowsCheckBox.Text = "Num&ber of rows to read:";
            this.readRowsCheckBox.UseVisualStyleBackColor = true;
            this.readRowsCheckBox.CheckedChanged += new System.EventHandler(this.readRowsCheckBox_CheckedChanged);
            // 
            // skipRowsTextBox
            // 
            this.skipRowsTextBox.Location = new System.Drawing.Point(384, 58);
            this.skipRowsTextBox.Name = "skipRowsTextBox";
            this.skipRowsTextBox.Size = new System.Drawing.Size(100, 20);
            this.skipRowsTextBox.TabIndex = 10;
            // 
            // skipRowsCheckBox
            // 
            this.skipRowsCheckBox.AutoSize = true;
            this.skipRowsCheckBox.Location = new System.Drawing.Point(239, 60);
            this.skipRowsCheckBox.Name = "skipRowsCheckBox";
            this.skipRowsCheckBox.Size = new System.Drawing.Size(137, 17);
            this.skipRowsCheckBox.TabIndex = 9;
            this.skipRowsCheckBox.Text = "N&umber of rows to skip:";
            this.skipRowsCheckBox.UseVisualStyleBackColor = true;
            this.skipRowsCheckBox.CheckedChanged += new System.EventHandler(this.skipRowsCheckBox_CheckedChanged);
            // 
            // encodingList
            // 
            this.encodingList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encodingList.FormattingEnabled = true;
            this.encodingList.Location = new System.Drawing.Point(83, 84);
            this.encodingList.Name = "encodingList";
            this.encodingList.Size = new System.Drawing.Size(140, 21);
            this.encodingList.TabIndex = 7;
            // 
            // encodingLabel
            // 
            this.encodingLabel.AutoSize = true;
            this.encodingLabel.Location = new System.Drawing.Point(0, 89);
            this.encodingLabel.Name = "encodingLabel";
            this.encodingLabel.Size = new System.Drawing.Size(55, 13);
            this.encodingLabel.TabIndex = 6;
            this.encodingLabel.Text = "Enc&oding:";
            // 
            // fileButton
            // 
            this.fileButton.Location = new System.Drawing.Point(385, 30);
            this.fileButton.Name = "fileButton";
            this.fileButton.Size = new System.Drawing.Size(24, 23);
            this.fileButton.TabIndex = 3;
            this.fileButton.Text = "...";
            this.fileButton.UseVisualStyleBackColor = true;
            this.fileButton.Click += new System.EventHandler(this.fileButton_Click);
            // 
            // fileTextBox
            // 
            this.fileTextBox.Location = new System.Drawing.Point(83, 32);
            this.fileTextBox.Name = "fileTextBox";
            this.fileTextBox.Size = new System.Drawing.Size(296, 20);
            this.fileTextBox.TabIndex = 2;
            this.fileTextBox.TextChanged += new System.EventHandler(this.fileTextBox_TextChanged);
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(0, 35);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(50, 13);
            this.fileLabel.TabIndex = 1;
            this.fileLabel.Text = "&Input file:";
            // 
            // mainLabel
            // 
            this.mainLabel.AutoSize = true;
            this.mainLabel.Location = new System.Drawing.Point(0, 0);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(277, 13);
            this.mainLabel.TabIndex = 0;
            this.mainLabel.Text = "Select a fixed width file and set the associated properties.";
            // 
            // recLenLabel
            // 
            this.recLenLabel.AutoSize = true;
            this.recLenLabel.Location = new System.Drawing.Point(0, 61);
            this.recLenLabel.Name = "recLenLabel";
            this.recLenLabel.Size = new System.Drawing.Size(77, 13);
            this.recLenLabel.TabIndex = 4;
            this.recLenLabel.Text = "&Record length:";
            // 
            // recLenTextBox
            // 
            this.recLenTextBox.Location = new System.Drawing.Point(83, 58);
            this.recLenTextBox.Name = "recLenTextBox";
            this.recLenTextBox.Size = new System.Drawing.Size(140, 20);
            this.recLenTextBox.TabIndex = 5;
            // 
            // truncCheckBox
            // 
            this.truncCheckBox.AutoSize = true;
            this.truncCheckBox.Location = new System.Drawing.Point(3, 114);
            this.truncCheckBox.Name = "truncCheckBox";
            this.truncCheckBox.Size = new System.Drawing.Size(182, 17);
            this.truncCheckBox.TabIndex = 8;
            this.truncCheckBox.Text = "Trun&cate record at line terminator";
            this.truncCheckBox.UseVisualStyleBackColor = true;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Field Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.nameColumn.Width = 120;
            // 
            // typeColumn
            // 
            this.typeColumn.HeaderText = "Field Type";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.Width = 90;
            // 
            // startPosColumn
            // 
            startPosColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.startPosColumn.DefaultCellStyle = startPosColumnStyle;
            this.startPosColumn.HeaderText = "Start Position";
            this.startPosColumn.Name = "startPosColumn";
            // 
            // lengthColumn
            // 
            lengthColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.lengthColumn.DefaultCellStyle = lengthColumnStyle;
            this.lengthColumn.HeaderText = "Field Length";
            this.lengthColumn.Name = "lengthColumn";
            this.lengthColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.lengthColumn.Width = 90;
            // 
            // WizardFixedWidthFilePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.truncCheckBox);
            this.Controls.Add(this.recLenTextBox);
            this.Controls.Add(this.recLenLabel);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.advancedButton);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.fieldsGrid);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.fieldsLabel);
            this.Controls.Add(this.readRowsTextBox);
            this.Controls.Add(this.readRowsCheckBox);
            this.Controls.Add(this.skipRowsTextBox);
            this.Controls.Add(this.skipRowsCheckBox);
            this.Controls.Add(this.encodingList);
            this.Controls.Add(this.encodingLabel);
            this.Controls.Add(this.fileButton);
            this.Controls.Add(this.fileTextBox);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.mainLabel);
            this.Name = "WizardFixedWidthFilePage";
            this.Size = new System.Drawing.Size(487, 347);
            this.Load += new System.EventHandler(this.WizardFixedWidthFilePage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
