/*
 * On Load, the grid gets one row for each distinct code point of DataWord, with its classification
 * and operation read from the chopper through the BlueFusion helper, and the label shows the
 * helper's chop of the word. Each committed combo change chops the word again. OK runs
 * ApplyChanges, which writes through the chop table editor only the rows whose values differ from
 * those last read or written. BlueFusion must be set before the form loads and ChopTable before
 * OK, because both are used there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Adjusts how one word is chopped: lists the word's characters with their classification and
    /// operation in the chop table, shows the chopped result, and writes the changed characters
    /// to the chopper on OK (DataChanged then tells the caller to chop the data again).
    /// </summary>
    public class ChopAdjust : Form
    {
        private BlueFusionEdit blueFusionHelper;
        private ChopTableEditor chopTable;
        private string dataWord = "";
        private bool dataChanged;
        private DataGridView charGrid;
        private Label resultLabel;
        /// <summary>
        /// Name/value pairs from the helper. The combo cells hold the names, and NameOf and ValueOf
        /// translate between names and values.
        /// </summary>
        private List<ClassOperInfo> classes = new List<ClassOperInfo>();
        private List<ClassOperInfo> opers = new List<ClassOperInfo>();

        public ChopAdjust()
        {
            Text = "Adjust Chopping";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(480, 300);
            charGrid = new DataGridView { Location = new Point(10, 10), Size = new Size(460, 210), AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            charGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Character", ReadOnly = true });
            charGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Code Point", ReadOnly = true });
            charGrid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Classification", Width = 140 });
            charGrid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Operation" });
            charGrid.CellValueChanged += delegate { ShowChopResult(); };
            // Committing on every dirty change makes a combo pick raise CellValueChanged at once,
            // instead of when the cell loses focus, so the result label updates right away.
            charGrid.CurrentCellDirtyStateChanged += delegate { if (charGrid.IsCurrentCellDirty) charGrid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            resultLabel = new Label { Location = new Point(10, 228), Size = new Size(460, 30) };
            Button okButton = new Button { Text = "OK", Location = new Point(314, 266), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(395, 266), DialogResult = DialogResult.Cancel };
            okButton.Click += delegate { ApplyChanges(); };
            Controls.AddRange(new Control[] { charGrid, resultLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Load += delegate { FillGrid(); };
        }

        public string DataWord { get { return dataWord; } set { dataWord = value ?? ""; } }
        public BlueFusionEdit BlueFusion { set { blueFusionHelper = value; } }
        public ChopTableEditor ChopTable { set { chopTable = value; } }
        /// <summary>True once a character's setting was written to the chopper.</summary>
        public bool DataChanged { get { return dataChanged; } }
        public DataGridView CharacterGrid { get { return charGrid; } }

        private void FillGrid()
        {
            blueFusionHelper.GetCharacterClassifications(classes);
            blueFusionHelper.GetCharacterOperations(opers);
            DataGridViewComboBoxColumn classCol = (DataGridViewComboBoxColumn)charGrid.Columns[2];
            DataGridViewComboBoxColumn operCol = (DataGridViewComboBoxColumn)charGrid.Columns[3];
            foreach (ClassOperInfo c in classes)
                classCol.Items.Add(c.name);
            foreach (ClassOperInfo o in opers)
                operCol.Items.Add(o.name);

            charGrid.Rows.Clear();
            List<uint> seen = new List<uint>();
            // Steps over two chars for a surrogate pair so each code point is read whole. The seen
            // list keeps duplicates to one row: "abba" gives rows for a and b.
            for (int i = 0; i < dataWord.Length; i += char.IsSurrogatePair(dataWord, i) ? 2 : 1)
            {
                uint codePoint = (uint)char.ConvertToUtf32(dataWord, i);
                if (seen.Contains(codePoint))
                    continue;
                seen.Add(codePoint);
                int charClass, charOper;
                string errMsg;
                blueFusionHelper.GetChopTableMetadataByCodePoint(codePoint, out charClass, out charOper, out errMsg);
                // Code points print as at least four hex digits: U+00E9 gives "00E9" and U+1F600
                // gives "1F600".
                int row = charGrid.Rows.Add(char.ConvertFromUtf32((int)codePoint), codePoint.ToString("X4"),
                    NameOf(classes, charClass), NameOf(opers, charOper));
                // The tag holds the code point and the values as first read; ApplyChanges compares
                // the cells against this baseline.
                charGrid.Rows[row].Tag = new int[] { (int)codePoint, charClass, charOper };
            }
            ShowChopResult();
        }

        private static string NameOf(List<ClassOperInfo> list, int value)
        {
            foreach (ClassOperInfo info in list)
            {
                if (info.value == value)
                    return info.name;
            }
            // Null leaves the combo cell empty when the chopper reports a value the helper didn't
            // list.
            return null;
        }

        private static int ValueOf(List<ClassOperInfo> list, object name)
        {
            foreach (ClassOperInfo info in list)
            {
                if (info.name.Equals(name))
                    return info.value;
            }
            // -1 marks a name that isn't in the list, such as an empty cell; ApplyChanges skips
            // such rows.
            return -1;
        }

        private void ShowChopResult()
        {
            List<string> tokens = new List<string>();
            string errMsg;
            // On failure, the helper's error message takes the place of the result.
            if (blueFusionHelper.ChopString(dataWord, tokens, out errMsg))
                resultLabel.Text = "Chopped: " + string.Join(" | ", tokens.ToArray());
            else
                resultLabel.Text = errMsg;
        }

        /// <summary>Writes each character whose classification or operation was changed to the chopper.</summary>
        public void ApplyChanges()
        {
            foreach (DataGridViewRow row in charGrid.Rows)
            {
                int[] orig = (int[])row.Tag;
                int charClass = ValueOf(classes, row.Cells[2].Value);
                int charOper = ValueOf(opers, row.Cells[3].Value);
                // A row is written only if both cells name a known value and at least one differs
                // from the tag. For example, a tag of class 3 and operation 1, with the cells now
                // naming 3 and 2, is written.
                if (charClass < 0 || charOper < 0 || (charClass == orig[1] && charOper == orig[2]))
                    continue;
                if (chopTable.SetCharacterInformation((uint)orig[0], charClass, charOper))
                {
                    // Moving the baseline after a successful write means a second call doesn't
                    // write the row again. A failed write keeps the old tag, so the next call
                    // tries it again, and DataChanged stays as it was.
                    row.Tag = new int[] { orig[0], charClass, charOper };
                    dataChanged = true;
                }
            }
        }
    }
}
