/*
 * Holds the options bound to the file-choice page: file path, encoding, header skipping, and
 * either delimiter and qualifier settings or fixed-width column definitions. EncodingInfoPM pairs
 * an encoding value with its description for the encoding list. Every property change except
 * IncompleteMessage first rebuilds IncompleteMessage, a newline-separated list of problems, and
 * then raises PropertyChanged. The presenter reads that message and these settings when the user
 * presses Next. Choosing a file also tries to match its detected Unicode encoding, and two
 * commands open the file dialog and the column-definition dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FendeVel.Framework.Commands;
using FendeVel.Platform;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// Encoding is the numeric value compared with the result of FileEncoding.GuessUnicodeEncoding
    /// and passed on to the engine.
    /// </summary>
    public class EncodingInfoPM
    {
        public int Encoding { get; private set; }
        public string Name { get; private set; }

        public EncodingInfoPM(FendeVel.Controls.Wizard.EncodingInfo info)
        {
            this.Name = info.EncodingDescription;
            this.Encoding = info.EncodingValue;
        }
    }

    public class FileImporterOptionsPM: INotifyPropertyChanged
    {
        private IUnityContainer container;
        private IMessageBoxService svcMsg;
        /// <summary>
        /// Defaults are: delimited file, header skipping off with a count of 1, the first encoding,
        /// the first qualifier ("None") and the first delimiter (comma).
        /// </summary>
        public FileImporterOptionsPM(IUnityContainer container, IMessageBoxService svcMsg)
        {
            this.container = container;
            this.svcMsg = svcMsg;

            this.ChooseFile = new VisualCommand(this.ExecuteChooseFile, Resources.DataImporterWizardChooseFileCommand, null, Resources.DataImporterWizardChooseFileCommandTip);
            this.ChooseFile.IsEnabled = true;
            // The commands are created before IsDelimitedFile is set, because that setter writes
            // ColumnDefinition.IsEnabled.
            this.ColumnDefinition = new VisualCommand(this.ExecuteColumnDefinition, Resources.DataImporterWizardChooseColumnCommand, null, Resources.DataImporterWizardChooseColumnCommandTip);
            this.ColumnDefinition.IsEnabled = true;
            // The field starts as false, so this assignment runs the setter. That disables
            // ColumnDefinition again and overrides the true set just above.
            this.IsDelimitedFile = true;
            this.SkipHeaderRows = false;
            this.SkipedHeaderRowCount = 1;

            var encoding = new FileEncoding();
            int numEncode = encoding.GetNumEncodings();

            this.AvalibleEncodings = new List<EncodingInfoPM>();
            for (int i = 0; i < numEncode; i++)
            {
                var encodingInfo = new FendeVel.Controls.Wizard.EncodingInfo(encoding.GetEncodingVal(i), encoding.GetEncodingDesc(i));
                this.AvalibleEncodings.Add(new EncodingInfoPM(encodingInfo));
            }

            // When the platform lists no encodings, a placeholder with value -1 is used so
            // FileEncoding is never null.
            this.FileEncoding = (AvalibleEncodings.Count > 0) ? AvalibleEncodings[0] : new EncodingInfoPM(new FendeVel.Controls.Wizard.EncodingInfo(-1, "System Default"));

            this.AvalibleQualifiers = TextQualifiers.AvalibleQualifiers;
            this.SelectedQualifier = this.AvalibleQualifiers[0];
            
            this.AvalibleDelimiters = FieldDelimiters.AvalibleDelimiters;
            this.SelectedDelimiter = this.AvalibleDelimiters[0];
        }

        /// <summary>
        /// Lists every value of an enum type T in the order Enum.GetValues returns them.
        /// Enum.GetValues throws for a non-enum type.
        /// </summary>
        private IList<T> InitialChooser<T>()
        {
            var list = new List<T>();
            var items = Enum.GetValues(typeof(T));
            foreach (T item in items) 
            { 
                list.Add(item); 
            }
            return list;
        }

        #region File Base Info
        private string filePath;
        /// <summary>
        /// Raises FilePath first, then guesses the encoding. A match changes FileEncoding and
        /// raises its own notification.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                if (this.filePath != value)
                {
                    this.filePath = value;
                    this.FirePropertyChanged("FilePath");

                    this.GuessUnicodeEncoding(this.filePath);
                }
            }
        }

        private bool skipHeaderRows;
        /// <summary>
        /// is Skip header rows.
        /// </summary>
        public bool SkipHeaderRows
        {
            get
            {
                return this.skipHeaderRows;
            }
            set
            {
                if (this.skipHeaderRows != value)
                {
                    this.skipHeaderRows = value;
                    this.FirePropertyChanged("SkipHeaderRows");
                }
            }
        }

        /// <summary>
        /// Nullable so the input box can be blank. The presenter reads Value only when
        /// SkipHeaderRows is on, and validation reports null or non-positive counts in that case.
        /// </summary>
        private int? skipedHeaderRowCount;
        /// <summary>
        /// Gets or sets Header row count wanted to skip for the file data source. 
        /// </summary>
        public int? SkipedHeaderRowCount
        {
            get
            {
                return this.skipedHeaderRowCount;
            }
            set
            {
                if (this.skipedHeaderRowCount != value)
                {
                    this.skipedHeaderRowCount = value;
                    this.FirePropertyChanged("SkipedHeaderRowCount");
                }
            }
        }

        /// <summary>
        /// Gets Avalible encodings of the file data source.
        /// </summary>
        public IList<EncodingInfoPM> AvalibleEncodings
        {
            get; private set;
        }

        private EncodingInfoPM fileEncoding;
        public EncodingInfoPM FileEncoding
        {
            get
            {
                return this.fileEncoding;
            }
            set
            {
                if (this.fileEncoding != value)
                {
                    this.fileEncoding = value;
                    this.FirePropertyChanged("FileEncoding");
                }
            }
        }
        #endregion

        #region Delimited File Info

        /// <summary>
        /// Gets Avalible qualifiers of the delimited text data source.
        /// </summary>
        public IList<TextQualifier> AvalibleQualifiers
        {
            get;
            private set;
        }

        private TextQualifier selectedQualifier;
        public TextQualifier SelectedQualifier
        {
            get
            {
                return this.selectedQualifier;
            }
            set
            {
                if (this.selectedQualifier != value)
                {
                    this.selectedQualifier = value;
                    this.FirePropertyChanged("SelectedQualifier");
                }
            }
        }

        /// <summary>
        /// Gets Avalible delimiters of the delimited text file data source.
        /// </summary>
        public IList<FieldDelimiter> AvalibleDelimiters
        {
            get; private set;
        }

        private FieldDelimiter selectedDelimiter;
        public FieldDelimiter SelectedDelimiter
        {
            get
            {
                return this.selectedDelimiter;
            }
            set
            {
                if (this.selectedDelimiter != value)
                {
                    this.selectedDelimiter = value;
                    this.FirePropertyChanged("SelectedDelimiter");
                    // IsCustomizeDelimiter depends on the selected delimiter, so bindings to it
                    // are notified here as well.
                    this.FirePropertyChanged("IsCustomizeDelimiter");
                }
            }
        }

        /// <summary>
        /// True only when the selected entry is the FieldDelimiters.Customized instance itself.
        /// </summary>
        public bool IsCustomizeDelimiter
        {
            get
            {
                return this.SelectedDelimiter == FieldDelimiters.Customized;
            }
        }

        /// <summary>
        /// '\0', the default, means no character has been typed; validation reports that while a
        /// custom delimiter is selected.
        /// </summary>
        private char customizeDelimiter;
        public char CustomizeDelimiter
        {
            get
            {
                return this.customizeDelimiter;
            }
            set
            {
                if (this.customizeDelimiter != value)
                {
                    this.customizeDelimiter = value;
                    this.FirePropertyChanged("CustomizeDelimiter");
                }
            }
        }

        #endregion

        private bool isDelimitedFile;
        public bool IsDelimitedFile
        {
            get
            {
                return this.isDelimitedFile;
            }
            set
            {
                if (this.isDelimitedFile != value)
                {
                    this.isDelimitedFile = value;
                    // The column-definition command is only usable for fixed-width files.
                    this.ColumnDefinition.IsEnabled = this.IsFixedWidthFile;
                    this.FirePropertyChanged("IsDelimitedFile");
                    // Both mode properties are raised, because IsFixedWidthFile is derived from
                    // this field.
                    this.FirePropertyChanged("IsFixedWidthFile");
                }
            }
        }

        public bool IsFixedWidthFile
        {
            get
            {
                return !this.isDelimitedFile;
            }
            set
            {
                // Writes through IsDelimitedFile, so the command state and notifications stay in
                // one place.
                this.IsDelimitedFile = !value;
            }
        }

        private string incompleteMessage;
        public string IncompleteMessage 
        {
            get
            {
                return incompleteMessage;
            }
            set
            {
                if (this.incompleteMessage != value)
                {
                    this.incompleteMessage = value;
                    this.FirePropertyChanged("IncompleteMessage");
                }
            }
        }

        public VisualCommand ChooseFile
        {
            get; private set;
        }
        public VisualCommand ColumnDefinition
        {
            get; private set;
        }
        public IList<FileColumnInfo> ColumnDefinitions
        {
            get; private set;
        }

        /// <summary>
        /// Offers text files and all files. Cancelling the dialog leaves the current path
        /// unchanged.
        /// </summary>
        private void ExecuteChooseFile()
        {
            var open = new OpenFileDialog();
            open.Filter = Resources.DataImporterWizardFilePageTextFilesTxt + "|*.txt|" + Resources.DataImporterWizardFilePageAllFilesTxt + "|*.*";
            if (open.ShowDialog() == DialogResult.OK)
            {
                this.FilePath = open.FileName;
            }
        }

        /// <summary>
        /// Passes the current definitions, which are null until the first confirmed edit, and keeps
        /// the dialog's result only when Show returns true. Raising ColumnDefinitions makes
        /// validation run again.
        /// </summary>
        private void ExecuteColumnDefinition()
        {
            var dialog = this.container.Resolve<ColumnsDefinitionDialogPresenter>();
            dialog.Columns = this.ColumnDefinitions;
            if (dialog.Show())
            {
                this.ColumnDefinitions = dialog.Columns;
                this.FirePropertyChanged("ColumnDefinitions");
            }
        }

        /// <summary>
        /// An empty path is skipped. If the guessed value matches no listed encoding, the current
        /// selection is kept.
        /// </summary>
        private void GuessUnicodeEncoding(string filePath)
        {
            if (filePath.Length == 0)
                return;
            var encodingValue = FendeVel.Platform.FileEncoding.GuessUnicodeEncoding(filePath);
            foreach(var encoding in AvalibleEncodings)
            {
                if (encoding.Encoding == encodingValue)
                {
                    this.FileEncoding = encoding;
                    return;
                }
            }
        }

        #region INotifyPropertyChanged Implement

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Validation runs before listeners are notified, so they see an up-to-date
        /// IncompleteMessage. It is skipped for IncompleteMessage itself because that setter calls
        /// this method, which would otherwise recurse.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (!name.Equals("IncompleteMessage"))
            {
                this.UpdateIncompleteMessage();
            }
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Collects every problem, each followed by a newline, and checks file existence on every
        /// change. For example, an empty path in fixed-width mode with no columns gives the
        /// blank-file message and the missing-columns message on two lines. With no problems the
        /// message is an empty string.
        /// </summary>
        private void UpdateIncompleteMessage()
        {
            var incomplete = new StringBuilder();
            if (string.IsNullOrEmpty(this.FilePath))
            {
                incomplete.Append(Resources.DataImporterWizardFilePageBlankFileMessage);
                incomplete.Append(Environment.NewLine);
            }
            else if (!File.Exists(this.FilePath))
            {
                incomplete.Append(Resources.DataImporterWizardFilePageIncorrectFileMessage);
                incomplete.Append(Environment.NewLine);
            }

            if (this.SkipHeaderRows && (this.SkipedHeaderRowCount == null || this.SkipedHeaderRowCount <= 0))
            {
                incomplete.Append(Resources.DataImporterWizardFilePageBlankSkipRowCountMessage);
                incomplete.Append(Environment.NewLine);
            }

            if (this.IsDelimitedFile && this.IsCustomizeDelimiter && this.CustomizeDelimiter == default(char))
            {
                incomplete.Append(Resources.DataImporterWizardFilePageBlankDelimiterMessage);
                incomplete.Append(Environment.NewLine);
            }

            if (this.IsFixedWidthFile)
            {
                if (this.ColumnDefinitions == null || this.ColumnDefinitions.Count <= 0)
                {
                    incomplete.Append(Resources.DataImporterWizardFilePageBlankColumnDefinitionMessage);
                    incomplete.Append(Environment.NewLine);
                }
            }

            if (incomplete.Length > 0)
            {
                // Removes the newline after the last message.
                incomplete.Remove(incomplete.Length - Environment.NewLine.Length, Environment.NewLine.Length);
            }
            this.IncompleteMessage = incomplete.ToString();
        }
        #endregion

    }
}
