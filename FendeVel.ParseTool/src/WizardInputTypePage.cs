/////////////////////////////////////////////////////////////////////////
// WizardInputTypePage.cs

using System.Windows.Forms;

using FendeVel.ParseTool.Properties;

namespace FendeVel.ParseTool
{
    public partial class WizardInputTypePage : UserControl, IPropertyPage
    {
        /// <summary>
        /// Holds the InputType that OnWizardNext writes from the checked button. It must be
        /// assigned through WizardInfo before Next is handled.
        /// </summary>
        private WizardInfo              wizInfo;

        public WizardInputTypePage()
        {
            InitializeComponent();
        }

        public void OnSetActive()
        {
        }
        public int OnWizardBack()
        {
            // Always returns 1, whatever the selection.
            return 1;
        }
        /// <summary>
        /// Checks the buttons in order and records the first checked one's input type, returning a
        /// distinct value per type; ProfileReport gives 7. With no button checked, it warns and
        /// returns 0 without changing InputType.
        /// </summary>
        public int OnWizardNext()
        {
            if (dataSourceButton.Checked)
            {
                wizInfo.InputType = DataSourceType.DSN;
                return 1;
            }

            if (sqlQueryButton.Checked)
            {
                wizInfo.InputType = DataSourceType.Query;
                return 2;
            }

            if (textFileButton.Checked)
            {
                wizInfo.InputType = DataSourceType.TextFile;
                return 3;
            }

            if (fixedWidthFileButton.Checked)
            {
                wizInfo.InputType = DataSourceType.FixedWidthFile;
                return 4;
            }

            if (profileReportButton.Checked)
            {
                wizInfo.InputType = DataSourceType.ProfileReport;
                return 7;
            }

            MessageBox.Show("This input type has not been implemented", Resources.AppTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);

            return 0;
        }
        public bool OnWizardFinish()
        {
            return true;
        }

        public WizardInfo WizardInfo
        {
            set                 { wizInfo = value; }
        }
    }
}
