using System;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Hosts the pages of the parse wizard one at a time. Next and Back move by the number of pages
    /// the current page returns from OnWizardNext / OnWizardBack (0 stays); the last page finishes
    /// the wizard once its OnWizardFinish agrees.
    /// </summary>
    public class WizardMainForm : Form
    {
        private UserControlList propertyPages = new UserControlList();
        private int current = -1;
        private string helpFileID = "";
        private Label titleLabel;
        private Panel pagePanel;
        private Button backButton;
        private Button nextButton;
        private Button finishButton;
        private Button cancelButton;
        private Button helpButton;

        public WizardMainForm()
        {
            Text = Properties.Resources.AppTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(560, 440);
            titleLabel = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(Font.FontFamily, 11f, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8, 0, 0, 0) };
            pagePanel = new Panel { Location = new Point(0, 34), Size = new Size(560, 360), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            helpButton = new Button { Text = "&Help", Location = new Point(8, 404) };
            backButton = new Button { Text = "< &Back", Location = new Point(225, 404) };
            nextButton = new Button { Text = "&Next >", Location = new Point(305, 404) };
            finishButton = new Button { Text = "&Finish", Location = new Point(385, 404) };
            cancelButton = new Button { Text = "Cancel", Location = new Point(470, 404), DialogResult = DialogResult.Cancel };
            backButton.Click += delegate { GoBack(); };
            nextButton.Click += delegate { GoNext(); };
            finishButton.Click += delegate { Finish(); };
            helpButton.Click += delegate { DFHelpers.DisplayHelp(Handle, helpFileID); };
            Controls.AddRange(new Control[] { pagePanel, titleLabel, helpButton, backButton, nextButton, finishButton, cancelButton });
            CancelButton = cancelButton;
        }

        public UserControlList PropertyPages { get { return propertyPages; } }
        public string WizardTitle { get { return Text; } set { Text = value; titleLabel.Text = value; } }
        public string HelpFileID { get { return helpFileID; } set { helpFileID = value ?? ""; } }

        /// <summary>Index of the page shown, -1 before the wizard is shown.</summary>
        public int CurrentPageIndex { get { return current; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (propertyPages.Count > 0)
                ShowPage(0);
        }

        /// <summary>Moves forward by what the current page returns; false when it stays.</summary>
        public bool GoNext()
        {
            int step = ((IPropertyPage)propertyPages[current]).OnWizardNext();
            if (step <= 0 || current + step >= propertyPages.Count)
                return false;
            ShowPage(current + step);
            return true;
        }

        /// <summary>Moves back by what the current page returns; false when it stays.</summary>
        public bool GoBack()
        {
            int step = ((IPropertyPage)propertyPages[current]).OnWizardBack();
            if (step <= 0 || current - step < 0)
                return false;
            ShowPage(current - step);
            return true;
        }

        /// <summary>Closes the wizard with OK when the current page accepts its input.</summary>
        public bool Finish()
        {
            if (!((IPropertyPage)propertyPages[current]).OnWizardFinish())
                return false;
            DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>Shows the page at index and calls its OnSetActive.</summary>
        public void ShowPage(int index)
        {
            pagePanel.Controls.Clear();
            current = index;
            UserControl page = propertyPages[index];
            pagePanel.Controls.Add(page);
            bool last = (index == propertyPages.Count - 1);
            backButton.Enabled = index > 0;
            nextButton.Enabled = !last;
            finishButton.Enabled = last;
            AcceptButton = last ? finishButton : nextButton;
            ((IPropertyPage)page).OnSetActive();
        }
    }
}
