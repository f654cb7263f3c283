/*
 * A wizard page that gathers the settings for reading a delimited text file: the file path, field
 * delimiter, text qualifier, encoding, rows to skip and read, whitespace handling, and an ordered
 * list of field definitions edited in a grid. The wizard host assigns the shared WizardInfo and
 * then calls OnWizardNext. OnWizardNext validates the controls, copies the choices into private
 * fields that the getter properties return, and rebuilds WizardInfo.FieldInfo from the grid. The
 * grid can be filled by hand, from a saved layout through the COM layout dialog, or by
 * DFHelpers.GuessTextFileFields sampling the chosen file, and Export writes the current settings
 * out through the same COM dialog. Several handlers rely on shared list positions: delimiter index
 * 4 is the custom delimiter, qualifier indexes 1 and 2 are single and double quote, and grid cells
 * 0, 1 and 2 hold name, type and length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Title: WizardTextFilePage
    /// Description: Configuration knowledge base wizard input text file page
    /// </summary>
    public class WizardTextFilePage : UserControl, IPropertyPage
    {
        /// <summary>
        /// Number of leading rows to skip. Only OnWizardNext sets it: it parses the text box when
        /// the option is checked and forces 0 when it is not.
        /// </summary>
        private int skipRows = 0;
        /// <summary>
        /// Maximum number of rows to read, handled like skipRows: a parsed value of at least 1 when
        /// checked, otherwise 0. MaxOutput returns it.
        /// </summary>
        private int rowLimit = 0;

        /// <summary>
        /// Shared wizard state supplied through the WizardInfo setter. OnWizardNext clears and
        /// refills its FieldInfo list, so it must be assigned before that call.
        /// </summary>
        private WizardInfo wizInfo;

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label mainLabel;
        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.TextBox fileTextBox;
        private System.Windows.Forms.Button fileButton;
        private System.Windows.Forms.Label qualifierLabel;
        private System.Windows.Forms.ComboBox qualifierList;
        private System.Windows.Forms.Label delimiterLabel;
        private System.Windows.Forms.ComboBox delimiterList;
        private System.Windows.Forms.TextBox delimiterTextBox;
        private System.Windows.Forms.Label encodingLabel;
        private System.Windows.Forms.ComboBox encodingList;
        private System.Windows.Forms.CheckBox skipRowsCheckBox;
        private System.Windows.Forms.TextBox skipRowsTextBox;
        private System.Windows.Forms.CheckBox readRowsCheckBox;
        private System.Windows.Forms.TextBox readRowsTextBox;
        private System.Windows.Forms.CheckBox preserveCheckBox;
        private System.Windows.Forms.Label fieldsLabel;
        private System.Windows.Forms.Label separator1;
        /// <summary>
        /// Its three columns (name, type, length) are addressed by cell index 0, 1 and 2 throughout
        /// this class. Users cannot add or delete rows directly, so every row comes from the Add,
        /// Import or Suggest handlers.
        /// </summary>
        private System.Windows.Forms.DataGridView fieldsGrid;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.ImageList buttonImages;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button suggestButton;
        private System.Windows.Forms.OpenFileDialog openFileDlg;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn typeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lengthColumn;
        #endregion Component Designer generated code

        /// <summary>
        /// Encoding value of the selected EncodingInfo item, or -1 when none is selected.
        /// OnWizardNext refreshes it, and importing a layout also writes it.
        /// </summary>
        private int encoding = -1;
        /// <summary>
        /// Byte order mark flag. Only importing a layout changes it; it is passed to the
        /// field-guessing helper and exported as "T" or "F".
        /// </summary>
        private bool useBOM = true;
        /// <summary>
        /// Only OnWizardNext fills delimiter and textQualifier, and they are read back through the
        /// Delimiter and TextQualifier getters.
        /// </summary>
        private string delimiter = "";
        private string textQualifier = "";

        public WizardTextFilePage()
        {
            // Builds the controls only; the lists, images and button states are set up later in
            // the Load handler.
            InitializeComponent();
        }

        // IPropertyPage Members
       
        /// <summary>
        /// Prepare this page for wizardry
        /// </summary>
        public void OnSetActive()
        {
        }

        /// <summary>
        /// User is requesting to back up a screen
        /// </summary>
        public int OnWizardBack()
        {
            // Fixed value handed to the wizard host; it does not depend on the page's state.
            return 3;
        }

        /// <summary>
        /// User is requesting to moveto the next screen
        /// </summary>
        public int OnWizardNext()
        {
            // Each failed check shows a message, focuses the offending control and returns 0
            // without updating the stored values, so the user can correct the input and try again.
            if (fileTextBox.Text.Length==0)
            {
                MessageBox.Show("Please enter an input file name",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                fileTextBox.Focus();
                return 0;
            }

            // Index 4 is the "Other:" entry added in Load, the only choice that takes the
            // delimiter from the free text box.
            if (delimiterList.SelectedIndex==4 && delimiterTextBox.Text.Length==0)
            {
                MessageBox.Show("Please specify a text delimiter",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                delimiterTextBox.Focus();
                return 0;
            }

            bool convSucceeded=true;

            // Int32.Parse throws on empty text, non-digits or values above Int32.MaxValue, and the
            // catch turns all of these into the range message. 0 and negative numbers parse but
            // fail the skipRows<1 test.
            if (skipRowsCheckBox.Checked)
            {
                try
                {
                    skipRows=Int32.Parse(skipRowsTextBox.Text);
                }
                catch
                {
                    convSucceeded=false;
                }
                if (!convSucceeded || skipRows<1)
                {
                    MessageBox.Show("Please enter an integer between 1 and 2147483647",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                    skipRowsTextBox.Focus();
                    return 0;
                }
            }

            // Same parsing and range rule as the skip count: "100" gives rowLimit 100, while "0"
            // or "abc" keeps the page open.
            if (readRowsCheckBox.Checked)
            {
                try
                {
                    rowLimit=Int32.Parse(readRowsTextBox.Text);
                }
                catch
                {
                    convSucceeded=false;
                }
                if (!convSucceeded || rowLimit<1)
                {
                    MessageBox.Show("Please enter an integer between 1 and 2147483647",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                    readRowsTextBox.Focus();
                    return 0;
                }
            }

            // The grid has no placeholder new row, so RowCount counts only defined fields.
            if (fieldsGrid.RowCount==0)
            {
                MessageBox.Show("Please add at least one field definition",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                addButton.Focus();
                return 0;
            }


            // The switch order matches the delimiterList items added in Load. Any index outside 0
            // to 3 takes the custom text, which the earlier check guarantees is non-empty when
            // index 4 is chosen.
            int ndx=delimiterList.SelectedIndex;

            switch (ndx)
            {
                case 0:     // comma
                    delimiter=",";
                    break;
                case 1:     // tab
                    delimiter="\t";
                    break;
                case 2:     // space
                    delimiter=" ";
                    break;
                case 3:     // semicolon
                    delimiter=";";
                    break;
                default:    // other
                    delimiter=delimiterTextBox.Text;
                    break;
            }


            ndx=qualifierList.SelectedIndex;

            // Index 0 is "(None)". Other entries store their displayed text, so index 1 gives "'"
            // and index 2 gives a double quote.
            if (ndx==-1 || ndx==0)    // none
            {
                textQualifier="";
            }
            else
            {
                textQualifier=qualifierList.Text;
            }


            // Clears values left from an earlier visit when the option was checked, so the getters
            // report 0 once the option is off.
            if (!skipRowsCheckBox.Checked)
            {
                skipRows=0;
            }

            if (!readRowsCheckBox.Checked)
            {
                rowLimit=0;
            }

            // Every item is an EncodingInfo created in Load, so the cast holds for any selection.
            ndx=encodingList.SelectedIndex;

            if (ndx==-1)
            {
                encoding=-1;
            }
            else
            {
                EncodingInfo encInfo=(EncodingInfo)encodingList.SelectedItem;
                encoding=encInfo.EncodingValue;
            }


            // The field list is rebuilt from scratch on each successful Next, so edits made after
            // going back replace the earlier list instead of adding to it.
            wizInfo.FieldInfo.Clear();

            int val;

            for (int row=0;row<fieldsGrid.RowCount;row++)
            {
                TextFileFieldInfo info=new TextFileFieldInfo();

                info.name=fieldsGrid.Rows[row].Cells[0].Value.ToString();
                info.type=fieldsGrid.Rows[row].Cells[1].Value.ToString();
                // TryParse leaves val at 0 when the length text is not an integer, so a length
                // such as "abc" is stored as 0 rather than blocking the page.
                Int32.TryParse(fieldsGrid.Rows[row].Cells[2].Value.ToString(),out val);
                info.length=val;
                // This page does not collect start positions, so every field gets -1.
                info.startPos=-1;

                wizInfo.FieldInfo.Add(info);
            }

            // Reached only after all checks pass, with WizardInfo.FieldInfo holding one entry per
            // grid row in display order.
            return 5;
        }

        /// <summary>
        /// User clicked OK button on wizard
        /// </summary>
        public bool OnWizardFinish()
        {
            return true;
        }

        /// <summary>
        /// Write-only; the host must set it before OnWizardNext runs.
        /// </summary>
        public WizardInfo WizardInfo
        {
            set {wizInfo=value;}
        }

        /// <summary>
        /// Read live from the text box, unlike Delimiter, TextQualifier, SkipRows, MaxOutput and
        /// Encoding, which return values captured by OnWizardNext.
        /// </summary>
        public string FileName
        {
            get {return fileTextBox.Text;}
        }

        public string Delimiter
        {
            get {return delimiter;}
        }

        public string TextQualifier
        {
            get {return textQualifier;}
        }

        public int SkipRows
        {
            get {return skipRows;}
        }

        public int MaxOutput
        {
            get {return rowLimit;}
        }

        public int Encoding
        {
            get {return encoding;}
        }

        /// <summary>
        /// Also read live from the check box at the moment the getter is called.
        /// </summary>
        public bool PreserveWhitespace
        {
            get {return preserveCheckBox.Checked;}
        }

        public bool UseBOM
        {
            get {return useBOM;}
        }


        // UI stuff

        private void WizardTextFilePage_Load(object sender, System.EventArgs e)
        {
            // Images are added in this order so that ImageIndex values 0, 1 and 2 below map to up,
            // down and delete.
            buttonImages.Images.Add((Image)Properties.Resources.up);
            buttonImages.Images.Add((Image)Properties.Resources.down);
            buttonImages.Images.Add((Image)Properties.Resources.delete);

            upButton.ImageIndex=0;
            downButton.ImageIndex=1;
            deleteButton.ImageIndex=2;

            ((DataGridViewComboBoxColumn)fieldsGrid.Columns[1]).Items.AddRange(new object[]
                                                                               {"STRING",
                                                                                "INTEGER",
                                                                                "REAL",
                                                                                "DATE (MDY)",
                                                                                "DATE (DMY)",
                                                                                "DATE (YMD)",
                                                                                "BOOLEAN"});

            // The order of these entries defines the indexes used by every delimiter switch and by
            // the index 4 custom-delimiter checks.
            delimiterList.Items.AddRange(new string[]
                                             {"Comma",
                                              "Tab",
                                              "Space",
                                              "Semicolon",
                                              "Other:"});

            // Comma is preselected, and the custom delimiter box stays disabled until "Other:" is
            // chosen.
            delimiterList.SelectedIndex=0;
            delimiterTextBox.Enabled=false;

            // Placeholder text shown while the option is unchecked. OnWizardNext parses these
            // boxes only when the matching check box is ticked.
            skipRowsTextBox.Text="None";
            skipRowsTextBox.Enabled=false;

            readRowsTextBox.Text="No limit";
            readRowsTextBox.Enabled=false;

            // Index 0 means no qualifier. The handlers map index 1 to a single quote and index 2
            // to a double quote.
            qualifierList.Items.AddRange(new string[]
                                             {"(None)",
                                              "'",
                                              "\""});

            qualifierList.SelectedIndex=0;

            // Adds one EncodingInfo per entry reported by FileEncoding and selects the first, so
            // the encoding list starts with a selection.
            FileEncoding fileEnc=new FileEncoding();
            int numEnc=fileEnc.GetNumEncodings();

            for (int row=0;row<numEnc;row++)
            {
                EncodingInfo info=new EncodingInfo(fileEnc.GetEncodingVal(row),fileEnc.GetEncodingDesc(row));
                encodingList.Items.Add(info);
            }

            encodingList.SelectedIndex=0;

            // The grid starts empty, so delete and export have nothing to act on.
            deleteButton.Enabled=false;
            exportButton.Enabled=false;
            SetSpinButtonState();
        }

        private void fileButton_Click(object sender, System.EventArgs e)
        {
            string path=fileTextBox.Text;
            // Forward slashes become backslashes before the folder test below.
            path=path.Replace('/','\\');

            string fileName=path;
            string initialPath="";

            // A path with a backslash or colon but no dot is treated as a folder: it becomes the
            // dialog's starting directory and the file name is left empty. For example, "C:\data"
            // opens in that folder, while "C:\data\in.txt" is offered as the file name.
            if (path.IndexOfAny(new Char[]{'\\',':'})!=-1 && path.IndexOf('.')==-1)
            {
                fileName="";

                initialPath=path;
            }

            openFileDlg.FileName=fileName;
            openFileDlg.InitialDirectory=initialPath;

            if (openFileDlg.ShowDialog()==DialogResult.Cancel)
            {
                return;
            }

            // If the dialog returns with an empty file name, the text box is left unchanged.
            if (openFileDlg.FileName.Length==0)
            {
                return;
            }

            // Setting the text raises TextChanged, which runs GuessUnicodeEncoding on the new
            // path.
            fileTextBox.Text=openFileDlg.FileName;
        }

        private void addButton_Click(object sender, System.EventArgs e)
        {
            // The new row's index equals the old row count, so a grid with 3 rows gets row 3,
            // named "Field4", with type STRING and length 255.
            int newRow=fieldsGrid.RowCount;

            fieldsGrid.Rows.Add();

            string defName=String.Format("Field{0}",newRow+1);

            fieldsGrid.Rows[newRow].Cells[0].Value=defName;
            fieldsGrid.Rows[newRow].Cells[1].Value="STRING";
            fieldsGrid.Rows[newRow].Cells[2].Value="255";

            // Making a cell of the new row current selects that row (full-row select), and the
            // spin button state below reflects this.
            fieldsGrid.CurrentCell=fieldsGrid.Rows[newRow].Cells[0];
            deleteButton.Enabled=true;
            exportButton.Enabled=true;

            SetSpinButtonState();
        }

        private void deleteButton_Click(object sender, System.EventArgs e)
        {
            // Selected rows are collected first and removed in a second pass, so the grid's row
            // collection is not changed while it is being enumerated.
            List<DataGridViewRow> rows=new List<DataGridViewRow>();

            foreach (DataGridViewRow row in fieldsGrid.Rows)
            {
                if (row.Selected)
                {
                    rows.Add(row);
                }
            }

            foreach (DataGridViewRow row in rows)
            {
                fieldsGrid.Rows.Remove(row);
            }


            // With no rows left, focus moves to Add, and delete and export are disabled.
            if (fieldsGrid.RowCount==0)
            {
                addButton.Focus();
                exportButton.Enabled=false;
                deleteButton.Enabled=false;
            }

            SetSpinButtonState();
        }

        private void upButton_Click(object sender, System.EventArgs e)
        {
            // MoveSelection moves only the first contiguous block of selected rows. The button
            // states are recomputed afterwards because the block's position has changed.
            MoveSelection(0);      // 0 - up
            SetSpinButtonState();
        }

        private void downButton_Click(object sender, System.EventArgs e)
        {
            MoveSelection(1);      // 1 - down
            SetSpinButtonState();
        }

        private void importButton_Click(object sender, System.EventArgs e)
        {
            // The COM layout dialog reads a saved layout itself. A false result leaves the page
            // unchanged and skips the wait cursor.
            dfgDialogsCOMLib.FileLayoutDialog layoutDlg=new dfgDialogsCOMLib.FileLayoutDialogClass();

            if (!layoutDlg.ReadFieldLayout())
            {
                return;
            }

            ParentForm.Cursor=Cursors.WaitCursor;

            // An unknown or empty qualifier value falls back to "(None)".
            string val=layoutDlg.get_KeyValue("TEXTQUALIFIER");

            if (val=="'")
            {
                qualifierList.SelectedIndex=1;
            }
            else if (val=="\"")
            {
                qualifierList.SelectedIndex=2;
            }
            else
            {
                qualifierList.SelectedIndex=0;
            }

            val=layoutDlg.get_KeyValue("FIELDDELIMITER");

            // An empty delimiter value keeps the current choice. A known character selects its
            // list entry and disables the custom box; anything else selects "Other:", fills the
            // box and enables it here, because SelectionChangeCommitted is not raised for
            // selections set in code.
            if (val.Length>0)
            {
                delimiterTextBox.Text="";
                delimiterTextBox.Enabled=false;

                if (val==",")
                {
                    delimiterList.SelectedIndex=0;
                }
                else if (val=="\t")
                {
                    delimiterList.SelectedIndex=1;
                }
                else if (val==" ")
                {
                    delimiterList.SelectedIndex=2;
                }
                else if (val==";")
                {
                    delimiterList.SelectedIndex=3;
                }
                else
                {
                    delimiterList.SelectedIndex=4;
                    delimiterTextBox.Text=val;
                    delimiterTextBox.Enabled=true;
                }
            }

            // The value is parsed straight into the encoding field. If the number matches no
            // listed EncodingInfo, the field falls back to -1 and the first entry is selected.
            val=layoutDlg.get_KeyValue("ENCODING");

            if (val.Length>0)
            {
                bool success=false;

                Int32.TryParse(val,out encoding);

                for (int cnt=0;cnt<encodingList.Items.Count;cnt++)
                {
                    if (((EncodingInfo)encodingList.Items[cnt]).EncodingValue==encoding)
                    {
                        encodingList.SelectedIndex=cnt;
                        success=true;
                        break;
                    }
                }

                if (!success)
                {
                    encoding=-1;
                    encodingList.SelectedIndex=0;
                }
            }

            // Only "F", in any case, turns the BOM flag off; any other non-empty value turns it
            // on, and a missing key leaves it unchanged. This matches the "T" and "F" that export
            // writes.
            val=layoutDlg.get_KeyValue("USEBOM");

            if (val.Length>0)
            {
                if (val.Equals("F",StringComparison.CurrentCultureIgnoreCase))
                {
                    useBOM=false;
                }
                else
                {
                    useBOM=true;
                }
            }

            // Imported fields replace the whole grid, filled by index with one row per field
            // reported by the dialog.
            fieldsGrid.Rows.Clear();

            int numFields=layoutDlg.FieldCount;

            for (int field=0;field<numFields;field++)
            {
                fieldsGrid.Rows.Add();

                fieldsGrid.Rows[field].Cells[0].Value=layoutDlg.get_fieldName(field);
                fieldsGrid.Rows[field].Cells[1].Value=layoutDlg.get_fieldType(field);
                fieldsGrid.Rows[field].Cells[2].Value=layoutDlg.get_fieldLength(field).ToString();
            }

            // Button states follow the new contents: export needs at least one row, and delete
            // needs a selected row.
            if (fieldsGrid.RowCount==0)
            {
                exportButton.Enabled=false;
            }
            else
            {
                exportButton.Enabled=true;
            }

            if (fieldsGrid.SelectedRows.Count==0)
            {
                deleteButton.Enabled=false;
            }
            else
            {
                deleteButton.Enabled=true;
            }

            SetSpinButtonState();
            ParentForm.Cursor=Cursors.Default;
        }

        private void exportButton_Click(object sender, System.EventArgs e)
        {
            // Each setting is written under the same key that import reads, so an exported layout
            // can be imported again.
            ParentForm.Cursor=Cursors.WaitCursor;

            dfgDialogsCOMLib.FileLayoutDialog  layoutDlg=new dfgDialogsCOMLib.FileLayoutDialogClass();

            string val;
            int ndx=qualifierList.SelectedIndex;

            // An index below 1 covers both no selection (-1) and "(None)", and both write an empty
            // qualifier.
            if (ndx<1)  //none
            {
                val="";
            }
            else
            {
                val=qualifierList.Text;
            }

            layoutDlg.SetKeyValue("TEXTQUALIFIER",val);
            ndx=delimiterList.SelectedIndex;

            switch (ndx)
            {
                case 0:     // comma
                    val=",";
                    break;
                case 1:     // tab
                    val="\t";
                    break;
                case 2:     // space
                    val=" ";
                    break;
                case 3:     // semicolon
                    val=";";
                    break;
                default:    // other
                    val=delimiterTextBox.Text;
                    break;
            }

            layoutDlg.SetKeyValue("FIELDDELIMITER",val);
            ndx=encodingList.SelectedIndex;

            // The ENCODING key is written only when an encoding is selected.
            if (ndx!=-1)
            {
                EncodingInfo info=(EncodingInfo)encodingList.Items[ndx];

                layoutDlg.SetKeyValue("ENCODING",info.EncodingValue.ToString());
            }

            if (useBOM)
            {
                layoutDlg.SetKeyValue("USEBOM","T");
            }
            else
            {
                layoutDlg.SetKeyValue("USEBOM","F");
            }

            for (int row=0;row<fieldsGrid.RowCount;row++)
            {
                string name=fieldsGrid.Rows[row].Cells[0].Value.ToString();
                string type=fieldsGrid.Rows[row].Cells[1].Value.ToString();
                int length;

                // TryParse leaves length at 0 on failure, so non-numeric length text is exported
                // as 0.
                Int32.TryParse(fieldsGrid.Rows[row].Cells[2].Value.ToString(),out length);

                layoutDlg.AddFieldInfo(name,type,length);
            }

            layoutDlg.WriteFieldLayout();
            ParentForm.Cursor=Cursors.Default;
        }

        private void suggestButton_Click(object sender, System.EventArgs e)
        {
            // Same file-name and custom-delimiter checks as OnWizardNext. The second check also
            // guarantees that delimiterTextBox.Text[0] below exists.
            if (fileTextBox.Text.Length==0)
            {
                MessageBox.Show("Please enter an input file name",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                fileTextBox.Focus();
                return;
            }

            if (delimiterList.SelectedIndex==4 && delimiterTextBox.Text.Length==0)
            {
                MessageBox.Show("Please specify a text delimiter",Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                delimiterTextBox.Focus();
                return;
            }

            ImportFieldInfoDlg importDlg=new ImportFieldInfoDlg();

            if (importDlg.ShowDialog()!=DialogResult.OK)
            {
                return;
            }

            // For a custom delimiter only the first character of the box is used, so "||" is
            // passed as '|'.
            char del=',';

            int ndx=delimiterList.SelectedIndex;

            switch (ndx)
            {
                case 0:     // comma
                    del=',';
                    break;
                case 1:     // tab
                    del='\t';
                    break;
                case 2:     // space
                    del=' ';
                    break;
                case 3:     // semicolon
                    del=';';
                    break;
                default:    // other
                    del=delimiterTextBox.Text[0];
                    break;
            }

            char quote;

            // '\0' is passed when no qualifier is chosen.
            if (qualifierList.SelectedIndex==1)
            {
                quote='\'';
            }
            else if (qualifierList.SelectedIndex==2)
            {
                quote='"';
            }
            else
            {
                quote='\0';
            }

            // This local shadows the encoding field, so guessing leaves the value reported through
            // the Encoding getter untouched.
            int encoding=-1;
            ndx=encodingList.SelectedIndex;

            if (ndx!=-1)
            {
                encoding=((EncodingInfo)encodingList.SelectedItem).EncodingValue;
            }


            // Without type guessing, the helper is called with 1 sample row and a default length
            // of 0. The dialog's SampleRows and DefaultLength are used only when GuessFieldTypes
            // is set.
            int sampleRows=1;
            int defLength=0;

            if (importDlg.GuessFieldTypes)
            {
                sampleRows=importDlg.SampleRows;
                defLength=importDlg.DefaultLength;
            }

            string err;
            List<TextFileFieldInfo> fields=new List<TextFileFieldInfo>();

            // Delimiter and quote are passed as their UTF-16 code units, for example ',' as 44. On
            // failure the error text is shown and the grid keeps its rows, because clearing
            // happens only after success.
            if (!DFHelpers.GuessTextFileFields(fileTextBox.Text,(UInt16)del,(UInt16)quote,
                                               sampleRows,defLength,importDlg.HasHeaderRow,
                                               encoding,useBOM,fields,out err))
            {
                MessageBox.Show(err,Properties.Resources.AppTitle,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                return;
            }

            // On success, the guessed fields replace the grid in the helper's order.
            fieldsGrid.Rows.Clear();

            for (int field=0;field<fields.Count;field++)
            {
                fieldsGrid.Rows.Add();

                fieldsGrid.Rows[field].Cells[0].Value=fields[field].name;
                fieldsGrid.Rows[field].Cells[1].Value=fields[field].type;
                fieldsGrid.Rows[field].Cells[2].Value=fields[field].length.ToString();
            }

            if (fieldsGrid.RowCount==0)
            {
                exportButton.Enabled=false;
            }
            else
            {
                exportButton.Enabled=true;
            }

            if (fieldsGrid.SelectedRows.Count==0)
            {
                deleteButton.Enabled=false;
            }
            else
            {
                //scroll to top
                fieldsGrid.CurrentCell=fieldsGrid.Rows[0].Cells[0];
                deleteButton.Enabled=true;
            }

            SetSpinButtonState();
        }

        private void delimiterList_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Only index 4 ("Other:") needs the free text. This event fires for user choices,
            // while import sets the box's state itself.
            if (delimiterList.SelectedIndex==4)
            {
                delimiterTextBox.Enabled=true;
            }
            else
            {
                delimiterTextBox.Enabled=false;
            }
        }

        private void skipRowsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ticking the box seeds a valid value of 1 and focuses it. Unticking restores the
            // placeholder, which OnWizardNext never parses.
            if (skipRowsCheckBox.Checked)
            {
                skipRowsTextBox.Text="1";
                skipRowsTextBox.Enabled=true;
                skipRowsTextBox.Focus();
            }
            else
            {
                skipRowsTextBox.Text="None";
                skipRowsTextBox.Enabled=false;
            }
        }

        private void readRowsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (readRowsCheckBox.Checked)
            {
                // Same pattern as the skip box, with a seed of 100 rows.
                readRowsTextBox.Text="100";
                readRowsTextBox.Enabled=true;
                readRowsTextBox.Focus();
            }
            else
            {
                readRowsTextBox.Text="No limit";
                readRowsTextBox.Enabled=false;
            }
        }

        private void fieldsGrid_SelectionChanged(object sender, System.EventArgs e)
        {
            // Delete is enabled exactly when a row is selected, and the spin buttons are
            // recomputed from the same selection.
            if (fieldsGrid.SelectedRows.Count==0)
            {
                deleteButton.Enabled=false;
            }
            else
            {
                deleteButton.Enabled=true;
            }

            SetSpinButtonState();
        }

        private void fieldsGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The Delete key removes selected rows only outside cell editing, so while a cell is
            // being edited it still deletes characters. The click handler ignores its arguments,
            // so null is passed.
            if (e.KeyCode==Keys.Delete && !fieldsGrid.IsCurrentCellInEditMode)
            {
                deleteButton_Click(null,null);
            }
        }

        private void fileTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Every change to the path, typed or chosen in the dialog, reruns the Unicode
            // detection.
            GuessUnicodeEncoding();
        }

        // Helpers

        private void SetSpinButtonState()
        {
            // Get first and last selected rows
            int firstSel=-1;
            // firstSel and lastSel span only the first contiguous run of selected rows, and a gap
            // ends the scan. With rows 2, 3 and 5 selected, the run is 2 to 3.
            int lastSel=-1;

            int ndx=fieldsGrid.Rows.GetFirstRow(DataGridViewElementStates.Selected);

            while (ndx!=-1)
            {
                if (firstSel==-1)
                {
                    firstSel=ndx;
                    lastSel=ndx;
                }
                else
                {
                    if (ndx!=(lastSel+1))
                    {
                        break;
                    }

                    lastSel++;
                }

                ndx=fieldsGrid.Rows.GetNextRow(ndx,DataGridViewElementStates.Selected);
            }
            
            if (firstSel==-1)       // no selection
            {
                // Focus moves to Add before a focused spin button is disabled, so keyboard focus
                // does not stay on a disabled control.
                if (upButton.Focused || downButton.Focused)
                {
                    addButton.Focus();
                }

                upButton.Enabled=false;
                downButton.Enabled=false;
            }

            // Up is disabled when the run starts at row 0, and down when it ends at the last row,
            // matching the cases where MoveSelection returns without moving.
            if (firstSel==0)        // first row selected
            {
                if (upButton.Focused)
                {
                    addButton.Focus();
                }

                upButton.Enabled=false;
            }
            else
            {
                upButton.Enabled=true;
            }

            if (lastSel==(fieldsGrid.RowCount-1))   // last row selected
            {
                if (downButton.Focused)
                {
                    addButton.Focus();
                }
                downButton.Enabled=false;
            }
            else
            {
                downButton.Enabled=true;
            }
        }

        // Move contiguous selections up or down one position
        // direction: 0-up, 1-down
        private void MoveSelection(int direction)
        {
            // obtain first and last selected rows
            int firstSel=-1;
            // Collects the rows of the first contiguous selected run in order. Selected rows after
            // a gap stay where they are.
            int lastSel=-1;

            List<DataGridViewRow> selRows=new List<DataGridViewRow>();
            int ndx=fieldsGrid.Rows.GetFirstRow(DataGridViewElementStates.Selected);

            if (ndx==-1)    // no selection
            {
                return;
            }

            while (ndx!=-1)
            {
                if (firstSel==-1)
                {
                    selRows.Add(fieldsGrid.Rows[ndx]);
                    firstSel=ndx;
                    lastSel=ndx;
                }
                else
                {
                    if (ndx!=(lastSel+1))
                    {
                        break;
                    }

                    selRows.Add(fieldsGrid.Rows[ndx]);
                    lastSel++;
                }

                ndx=fieldsGrid.Rows.GetNextRow(ndx,DataGridViewElementStates.Selected);
            }

            // A run already at the top (moving up) or at the bottom (moving down) cannot move, so
            // the grid is left untouched.
            if (direction==0 && firstSel==0)    // up: no more rows to skip
            {
                return;
            }
            
            if (direction==1 && lastSel==(fieldsGrid.RowCount-1))    // down: no more rows to skip
            {
                return;
            }

            // remove selected rows
            foreach (DataGridViewRow row in selRows)
            {
                // Removing the run first means the insert indexes below refer to the grid without
                // it.
                fieldsGrid.Rows.Remove(row);
            }

            // insert rows

            if (direction==0)       // insert selections before first selection
            {
                // Moving up re-inserts the run at firstSel-1, before the row that preceded it.
                // Selecting rows 2 and 3 of rows 0 to 4 gives the order 0, 2, 3, 1, 4.
                fieldsGrid.Rows.InsertRange(firstSel-1,selRows.ToArray());
            }
            else                    // insert selections after last selection
            {
                // lastSel+1-selRows.Count equals firstSel, so the run goes in at firstSel+1, just
                // after the row that followed it. Selecting rows 1 and 2 of rows 0 to 4 gives 0,
                // 3, 1, 2, 4.
                fieldsGrid.Rows.InsertRange(lastSel+1-selRows.Count+1,selRows.ToArray());
            }

            // scroll back to selections
            foreach (DataGridViewRow row in fieldsGrid.Rows)
            {
                // Selection is reset so that exactly the moved rows are selected at their new
                // positions.
                if (selRows.Contains(row))
                {
                    row.Selected=true;
                }
                else
                {
                    row.Selected=false;
                }
            }
        }

        /// <summary>
        /// Asks FileEncoding for an encoding detected from the file named in the text box. An empty
        /// path returns at once, -1 means nothing was detected, and a code not found among the
        /// list's EncodingInfo values leaves the selection unchanged.
        /// </summary>
        private void GuessUnicodeEncoding()
        {
            // See if any special Unicode encodings need to be selected based on
            // BOM/no BOM or UTF-8 starting at the top of the file

            if (fileTextBox.Text.Length==0)
            {
                return;
            }

            int guessCode=FileEncoding.GuessUnicodeEncoding(fileTextBox.Text);

            if (guessCode==-1)
            {
                return;
            }

            // Find index
            for (int row=0;row<encodingList.Items.Count;row++)
            {
                if (((EncodingInfo)encodingList.Items[row]).EncodingValue==guessCode)
                {
                    encodingList.SelectedIndex=row;
                    return;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container, which holds the image list created with it, before the
        /// base control disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer-built layout. Adding the columns in name, type, length order fixes the cell
        /// indexes used elsewhere. AllowUserToAddRows false keeps RowCount equal to the number of
        /// fields, and FullRowSelect makes selection work per row. All event handlers, including
        /// Load, are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainLabel = new System.Windows.Forms.Label();
            this.fileLabel = new System.Windows.Forms.Label();
            this.fileTextBox = new System.Windows.Forms.TextBox();
            this.fileButton = new System.Windows.Forms.Button();
            this.qualifierLabel = new System.Windows.Forms.Label();
            this.qualifierList = new System.Windows.Forms.ComboBox();
            this.delimiterLabel = new System.Windows.Forms.Label();
            this.delimiterList = new System.Windows.Forms.ComboBox();
            this.delimiterTextBox = new System.Windows.Forms.TextBox();
            this.encodingLabel = new System.Windows.Forms.Label();
            this.encodingList = new System.Windows.Forms.ComboBox();
            this.skipRowsCheckBox = new System.Windows.Forms.CheckBox();
            this.skipRowsTextBox = new System.Windows.Forms.TextBox();
            this.readRowsCheckBox = new System.Windows.Forms.CheckBox();
            this.readRowsTextBox = new System.Windows.Forms.TextBox();
            this.preserveCheckBox = new System.Windows.Forms.CheckBox();
            this.fieldsLabel = new System.Windows.Forms.Label();
            this.separator1 = new System.Windows.Forms.Label();
            this.fieldsGrid = new System.Windows.Forms.DataGridView();
            this.addButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.buttonImages = new System.Windows.Forms.ImageList(this.components);
            this.downButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.suggestButton = new System.Windows.Forms.Button();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.lengthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLabel
            // 
            this.mainLabel.AutoSize = true;
            this.mainLabel.Location = new System.Drawing.Point(0, 0);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(244, 13);
            this.mainLabel.TabIndex = 0;
            this.mainLabel.Text = "Select a text file and set the associated properties.";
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
            // fileTextBox
            // 
            this.fileTextBox.Location = new System.Drawing.Point(79, 32);
            this.fileTextBox.Name = "fileTextBox";
            this.fileTextBox.Size = new System.Drawing.Size(296, 20);
            this.fileTextBox.TabIndex = 2;
            this.fileTextBox.TextChanged += new System.EventHandler(this.fileTextBox_TextChanged);
            // 
            // fileButton
            // 
            this.fileButton.Location = new System.Drawing.Point(381, 30);
            this.fileButton.Name = "fileButton";
            this.fileButton.Size = new System.Drawing.Size(24, 23);
            this.fileButton.TabIndex = 3;
            this.fileButton.Text = "...";
            this.fileButton.UseVisualStyleBackColor = true;
            this.fileButton.Click += new System.EventHandler(this.fileButton_Click);
            // 
            // qualifierLabel
            // 
            this.qualifierLabel.AutoSize = true;
            this.qualifierLabel.Location = new System.Drawing.Point(0, 61);
            this.qualifierLabel.Name = "qualifierLabel";
            this.qualifierLabel.Size = new System.Drawing.Size(70, 13);
            this.qualifierLabel.TabIndex = 4;
            this.qualifierLabel.Text = "Te&xt qualifier:";
            // 
            // qualifierList
            // 
            this.qualifierList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qualifierList.FormattingEnabled = true;
            this.qualifierList.Location = new System.Drawing.Point(79, 58);
            this.qualifierList.Name = "qualifierList";
            this.qualifierList.Size = new System.Drawing.Size(60, 21);
            this.qualifierList.TabIndex = 5;
            // 
            // delimiterLabel
            // 
            this.delimiterLabel.AutoSize = true;
            this.delimiterLabel.Location = new System.Drawing.Point(0, 89);
            this.delimiterLabel.Name = "delimiterLabel";
            this.delimiterLabel.Size = new System.Drawing.Size(73, 13);
            this.delimiterLabel.TabIndex = 6;
            this.delimiterLabel.Text = "&Field delimiter:";
            // 
            // delimiterList
            // 
            this.delimiterList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.delimiterList.FormattingEnabled = true;
            this.delimiterList.Location = new System.Drawing.Point(79, 86);
            this.delimiterList.Name = "delimiterList";
            this.delimiterList.Size = new System.Drawing.Size(80, 21);
            this.delimiterList.TabIndex = 7;
            this.delimiterList.SelectionChangeCommitted += new System.EventHandler(this.delimiterList_SelectionChangeCommitted);
            // 
            // delimiterTextBox
            // 
            this.delimiterTextBox.Location = new System.Drawing.Point(165, 86);
            this.delimiterTextBox.Name = "delimiterTextBox";
            this.delimiterTextBox.Size = new System.Drawing.Size(24, 20);
            this.delimiterTextBox.TabIndex = 8;
            // 
            // encodingLabel
            // 
            this.encodingLabel.AutoSize = true;
            this.encodingLabel.Location = new System.Drawing.Point(0, 115);
            this.encodingLabel.Name = "encodingLabel";
            this.encodingLabel.Size = new System.Drawing.Size(55, 13);
            this.encodingLabel.TabIndex = 9;
            this.encodingLabel.Text = "En&coding:";
            // 
            // encodingList
            // 
            this.encodingList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encodingList.FormattingEnabled = true;
            this.encodingList.Location = new System.Drawing.Point(79, 112);
            this.encodingList.Name = "encodingList";
            this.encodingList.Size = new System.Drawing.Size(140, 21);
            this.encodingList.TabIndex = 10;
            // 
            // skipRowsCheckBox
            // 
            this.skipRowsCheckBox.AutoSize = true;
            this.skipRowsCheckBox.Location = new System.Drawing.Point(239, 60);
            this.skipRowsCheckBox.Name = "skipRowsCheckBox";
            this.skipRowsCheckBox.Size = new System.Drawing.Size(137, 17);
            this.skipRowsCheckBox.TabIndex = 11;
            this.skipRowsCheckBox.Text = "N&umber of rows to skip:";
            this.skipRowsCheckBox.UseVisualStyleBackColor = true;
            this.skipRowsCheckBox.CheckedChanged += new System.EventHandler(this.skipRowsCheckBox_CheckedChanged);
            // 
            // skipRowsTextBox
            // 
            this.skipRowsTextBox.Location = new System.Drawing.Point(384, 58);
            this.skipRowsTextBox.Name = "skipRowsTextBox";
            this.skipRowsTextBox.Size = new System.Drawing.Size(100, 20);
            this.skipRowsTextBox.TabIndex = 12;
            // 
            // readRowsCheckBox
            // 
            this.readRowsCheckBox.AutoSize = true;
            this.readRowsCheckBox.Location = new System.Drawing.Point(239, 88);
            this.readRowsCheckBox.Name = "readRowsCheckBox";
            this.readRowsCheckBox.Size = new System.Drawing.Size(139, 17);
            this.readRowsCheckBox.TabIndex = 13;
            this.readRowsCheckBox.Text = "Num&ber of rows to read:";
            this.readRowsCheckBox.UseVisualStyleBackColor = true;
            this.readRowsCheckBox.CheckedChanged += new System.EventHandler(this.readRowsCheckBox_CheckedChanged);
            // 
            // readRowsTextBox
            // 
            this.readRowsTextBox.Location = new System.Drawing.Point(384, 86);
            this.readRowsTextBox.Name = "readRowsTextBox";
            this.readRowsTextBox.Size = new System.Drawing.Size(100, 20);
            this.readRowsTextBox.TabIndex = 14;
            // 
            // preserveCheckBox
            // 
            this.preserveCheckBox.AutoSize = true;
            this.preserveCheckBox.Location = new System.Drawing.Point(239, 114);
            this.preserveCheckBox.Name = "preserveCheckBox";
            this.preserveCheckBox.Size = new System.Drawing.Size(192, 17);
            this.preserveCheckBox.TabIndex = 15;
            this.preserveCheckBox.Text = "&Preserve whitespace in field values";
            this.preserveCheckBox.UseVisualStyleBackColor = true;
            // 
            // fieldsLabel
            // 
            this.fieldsLabel.AutoSize = true;
            this.fieldsLabel.Location = new System.Drawing.Point(0, 145);
            this.fieldsLabel.Name = "fieldsLabel";
            this.fieldsLabel.Size = new System.Drawing.Size(34, 13);
            this.fieldsLabel.TabIndex = 16;
            this.fieldsLabel.Text = "Fields";
            // 
            // separator1
            // 
            this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator1.Location = new System.Drawing.Point(40, 152);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(444, 2);
            this.separator1.TabIndex = 17;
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
            this.lengthColumn});
            this.fieldsGrid.Location = new System.Drawing.Point(13, 165);
            this.fieldsGrid.Name = "fieldsGrid";
            this.fieldsGrid.RowHeadersVisible = false;
            this.fieldsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fieldsGrid.Size = new System.Drawing.Size(423, 150);
            this.fieldsGrid.TabIndex = 18;
            this.fieldsGrid.SelectionChanged += new System.EventHandler(this.fieldsGrid_SelectionChanged);
            this.fieldsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fieldsGrid_KeyDown);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(442, 185);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(42, 23);
            this.addButton.TabIndex = 19;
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
            this.upButton.TabIndex = 20;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // buttonImages
            // 
            this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
            this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // downButton
            // 
            this.downButton.ImageList = this.buttonImages;
            this.downButton.Location = new System.Drawing.Point(442, 240);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(24, 23);
            this.downButton.TabIndex = 21;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.ImageList = this.buttonImages;
            this.deleteButton.Location = new System.Drawing.Point(442, 266);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(24, 23);
            this.deleteButton.TabIndex = 22;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(199, 321);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 23;
            this.importButton.Text = "I&mport...";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point(280, 321);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(75, 23);
            this.exportButton.TabIndex = 24;
            this.exportButton.Text = "&Export...";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // suggestButton
            // 
            this.suggestButton.Location = new System.Drawing.Point(361, 321);
            this.suggestButton.Name = "suggestButton";
            this.suggestButton.Size = new System.Drawing.Size(75, 23);
            this.suggestButton.TabIndex = 25;
            this.suggestButton.Text = "&Suggest...";
            this.suggestButton.UseVisualStyleBackColor = true;
            this.suggestButton.Click += new System.EventHandler(this.suggestButton_Click);
            // 
            // openFileDlg
            // 
            this.openFileDlg.DefaultExt = "txt";
            this.openFileDlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Field Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.nameColumn.Width = 180;
            // 
            // typeColumn
            // 
            this.typeColumn.HeaderText = "Field Type";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.Width = 110;
            // 
            // lengthColumn
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.lengthColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.lengthColumn.HeaderText = "Field Length";
            this.lengthColumn.Name = "lengthColumn";
            this.lengthColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // WizardTextFilePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.suggestButton);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.fieldsGrid);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.fieldsLabel);
            this.Controls.Add(this.preserveCheckBox);
            this.Controls.Add(this.readRowsTextBox);
            this.Controls.Add(this.readRowsCheckBox);
            this.Controls.Add(this.skipRowsTextBox);
            this.Controls.Add(this.skipRowsCheckBox);
            this.Controls.Add(this.encodingList);
            this.Controls.Add(this.encodingLabel);
            this.Controls.Add(this.delimiterTextBox);
            this.Controls.Add(this.delimiterList);
            this.Controls.Add(this.delimiterLabel);
            this.Controls.Add(this.qualifierList);
            this.Controls.Add(this.qualifierLabel);
            this.Controls.Add(this.fileButton);
            this.Controls.Add(this.fileTextBox);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.mainLabel);
            this.Name = "WizardTextFilePage";
            this.Size = new System.Drawing.Size(487, 347);
            this.Load += new System.EventHandler(this.WizardTextFilePage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code
    }
}
