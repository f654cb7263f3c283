using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.ProgressWizardPage
{
    /// <summary>
    /// Progress text and bar over a log view; a percentage below 0 shows an indeterminate bar.
    /// </summary>
    public partial class ProgressWizardPageView : UserControl
    {
        public ProgressWizardPageView()
        {
            InitializeComponent();
        }

        public object LogView
        {
            get { return log.Content; }
            set { log.Content = value; }
        }

        public string ProgressText
        {
            get { return text.Text; }
            set { text.Text = value; }
        }

        public int ProgressValue
        {
            get { return (int)bar.Value; }
            set
            {
                bar.IsIndeterminate = value < 0;
                if (value >= 0)
                    bar.Value = value;
            }
        }
    }
}
