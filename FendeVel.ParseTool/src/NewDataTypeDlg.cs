/*
 * Builds a dialog that creates a data type through the BlueFusionEdit helper the caller supplies.
 * On OK, CreateDataType checks the input and refuses a name already in the helper's data type
 * list. It then creates the type, sets its example and adds each token, and a failure after the
 * type exists unloads it again. Only a complete success fills AddDelayed, AddName, AddExample and
 * AddTokens; any failure shows the message and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Creates a data type (name, example, tokens) in the current locale. The same values are kept in
    /// AddDelayed/AddName/AddExample/AddTokens, because a locale reload during the save drops the new
    /// type and the save then adds it again.
    /// </summary>
    public class NewDataTypeDlg : Form
    {
        /// <summary>
        /// Has no default; BlueFusion must be set before CreateDataType gets past its input checks.
        /// </summary>
        private BlueFusionEdit blueFusionHelper;
        private TextBox nameText;
        private TextBox exampleText;
        private TextBox tokensText;

        public NewDataTypeDlg()
        {
            Text = "New Data Type";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 160);
            nameText = new TextBox { Location = new Point(100, 10), Width = 270 };
            exampleText = new TextBox { Location = new Point(100, 42), Width = 270 };
            tokensText = new TextBox { Location = new Point(100, 74), Width = 270 };
            Button okButton = new Button { Text = "OK", Location = new Point(214, 120), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(295, 120), DialogResult = DialogResult.Cancel };
            okButton.Click += okButton_Click;
            Controls.AddRange(new Control[] {
                new Label { Text = "&Name:", Location = new Point(10, 14), AutoSize = true }, nameText,
                new Label { Text = "&Example:", Location = new Point(10, 46), AutoSize = true }, exampleText,
                new Label { Text = "&Tokens:", Location = new Point(10, 78), AutoSize = true }, tokensText,
                okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // Starts the kept name and example as empty strings; AddTokens stays null and
            // AddDelayed false until a create succeeds.
            AddName = "";
            AddExample = "";
        }

        public BlueFusionEdit BlueFusion { set { blueFusionHelper = value; } }
        public string DataTypeName { get { return nameText.Text.Trim(); } set { nameText.Text = value; } }
        public string Example { get { return exampleText.Text.Trim(); } set { exampleText.Text = value; } }
        /// <summary>Token names, separated by commas or spaces.</summary>
        public string Tokens { get { return tokensText.Text; } set { tokensText.Text = value; } }

        public bool AddDelayed { get; set; }
        public string AddName { get; set; }
        public string AddExample { get; set; }
        public string[] AddTokens { get; set; }

        /// <summary>Adds the data type to the current locale; false (with the reason) when it can't be.</summary>
        public bool CreateDataType(out string errMsg)
        {
            // Commas and spaces both split, and empty pieces are dropped. For example, "num, alpha
            // date" gives num, alpha and date, and text made only of separators gives no tokens.
            string[] tokens = Tokens.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // DataTypeName is trimmed, so a name made only of spaces counts as empty.
            if (DataTypeName.Length == 0)
            {
                errMsg = "Please enter a data type name";
                return false;
            }
            if (tokens.Length == 0)
            {
                errMsg = "Please enter at least one token";
                return false;
            }
            List<DataTypeInfo> existing = new List<DataTypeInfo>();
            blueFusionHelper.GetDataTypeList(existing);
            foreach (DataTypeInfo info in existing)
            {
                // The match ignores case, so Phone is refused when PHONE exists, and the message
                // uses the existing spelling.
                if (String.Equals(info.name, DataTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    errMsg = "The data type " + info.name + " already exists";
                    return false;
                }
            }
            if (!blueFusionHelper.NewDataType(DataTypeName, out errMsg))
                return false;
            // Resets the message so a failing call below reports into an empty string.
            errMsg = "";
            if (!blueFusionHelper.SetDataTypeExample(Example, ref errMsg))
            {
                // The type was already created at this point, so it is unloaded rather than left
                // with no example.
                blueFusionHelper.UnloadDataType();
                return false;
            }
            foreach (string token in tokens)
            {
                // Tokens are added in the order typed; the first one refused stops the loop and
                // unloads the type.
                if (!blueFusionHelper.AddDataTypeToken(token, ref errMsg))
                {
                    blueFusionHelper.UnloadDataType();
                    return false;
                }
            }
            // These are set only after every step has worked; on any failure they keep their
            // earlier values.
            AddDelayed = true;
            AddName = DataTypeName;
            AddExample = Example;
            AddTokens = tokens;
            return true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string errMsg;
            if (!CreateDataType(out errMsg))
            {
                MessageBox.Show(errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Keeps the dialog open so the user can correct the input.
                DialogResult = DialogResult.None;
            }
        }
    }
}
