/*
 * Renders a list of log items as a read-only rich text box. Assigning Model with an IList<LogItem>
 * builds a FlowDocument with one paragraph per item, in bold where IsBold is set, and puts a newly
 * built RichTextBox into ContentPanel, replacing whatever was shown before.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg
{
    public partial class ErrorLogDlgView : UserControl, IErrorLogDlgView
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the ErrorLogDlgView class.
        /// </summary>
        public ErrorLogDlgView()
        {
            InitializeComponent();

        }

        #endregion

        #region Public Properties + Methods

        /// <summary>
        /// Model
        /// </summary>
        public new object Model
        {
            set
            {
                // Any value that is not an IList<LogItem>, including null, is ignored and the
                // current content stays in place.
                if (value is IList<LogItem>)
                {

                    CreateControl(value as IList<LogItem>);
                }

            }
        }

        #endregion

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <param name="items">List of <see cref="LogItem"/> to present.</param>
        private void CreateControl(IList<LogItem> items)
        {
            FlowDocument document = new FlowDocument();

            // Items keep their list order, and an empty list gives an empty document.
            foreach (LogItem logItem in items)
            {
                Paragraph p = new Paragraph(new Run(logItem.Log));
                p.FontWeight = logItem.IsBold ? FontWeights.Bold : FontWeights.Normal;
                document.Blocks.Add(p);
            }

            RichTextBox richTB = new RichTextBox();
            richTB.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            richTB.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            // Read-only lets the log text be selected and copied but not edited.
            richTB.IsReadOnly = true;
            richTB.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            richTB.HorizontalAlignment = HorizontalAlignment.Stretch;
            richTB.Document = document;

            // Set the content of the ContentControl to this RichTextBox
           ContentPanel.Content = richTB;
        }
    }
}
