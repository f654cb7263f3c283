/*
 * Runs an ExportProject on a BackgroundWorker and exposes the outcome through bindable properties.
 * Export stores the project and logger, sets IsWorking, and starts the worker that the constructor
 * created once. Export_DoWork runs the project and reports true or false as the worker result.
 * OnWorkerComplete then reads the warning and error counts from the logger, closes it, loads the
 * log file into LogText and only then raises ExportComplete. Each property setter raises
 * PropertyChanged with its own name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using FendeVel.QKBDIME;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Transport
{

    public class ExportHandler : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // Database used and file output can be read from P. We dont
        // need seperate properties for those.
        public ExportProject Project
        {
            get;
            private set;
        }

        public FileLogger Logger
        {
            get;
            private set;
        }

        /// <summary>
        /// Created once in the constructor and reused for every Export call; Dispose detaches its
        /// handlers.
        /// </summary>
        private BackgroundWorker worker;


        private bool _exportSuccess = false;
        public bool ExportSuccess
        {
            get
            {
                return _exportSuccess;
            }
            private set
            {
                _exportSuccess = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ExportSuccess"));
            }
        }

        private bool _isWorking = false;
        public bool IsWorking
        {
            get
            {
                return _isWorking;
            }
            private set
            {
                _isWorking = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsWorking"));
            }
        }

        private string _logText = "";
        public string LogText
        {
            get
            {
                return _logText;
            }
            private set
            {
                _logText = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("LogText"));
            }
        }

        private uint _countWarnings = 0;
        public uint CountWarnings
        {
            get
            {
                return _countWarnings;
            }
            private set
            {
                _countWarnings = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CountWarnings"));
            }
        }

        private uint _countErrors = 0;
        public uint CountErrors
        {
            get
            {
                return _countErrors;
            }
            private set
            {
                _countErrors = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CountErrors"));
            }
        }

        public ExportHandler()
        {
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.RunWorkerCompleted += OnWorkerComplete;
            worker.DoWork += Export_DoWork;
        }

        public BackgroundWorker Export(ExportProject project, FileLogger logger)
        {
            Project = project;
            Logger = logger;


            IsWorking = true;
            // Starting this same worker while it is still busy makes RunWorkerAsync throw
            // InvalidOperationException, so a second export has to wait for ExportComplete.
            worker.RunWorkerAsync();

            return worker;
        }
        public event RunWorkerCompletedEventHandler ExportComplete;

        /// <summary>
        /// Runs the export script on a background thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Export_DoWork(object sender, DoWorkEventArgs e)
        {
            // The busy cursor is held only while Project.Export runs; an exception from it is
            // caught and becomes a false result, so the failure reaches OnWorkerComplete through
            // e.Result and not through e.Error.
            using (new WorkingInBackgroundCursor())
            {
                try
                {
                    Project.Export(); // This *should* throw on error or if Aborted.
                }
                catch (Exception)
                {
                    e.Result = false;
                    return;
                }
            }

            e.Result = true;
        }

        void OnWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            IsWorking = false;

            CountWarnings = Logger.CountWarnings();
            CountErrors = Logger.CountErrors();
            // Success needs both a true worker result and zero logged errors; a run that returns
            // normally but logged one error still counts as failed.
            ExportSuccess = ((bool)e.Result) && (this.CountErrors == 0);

            // The logger is closed before its file is reopened for reading below.
            Logger.Close();

            //Limit to 2GB
            var sr = new StreamReader(Logger.Filename());
            string line;
            StringBuilder ReadLog = new StringBuilder();
            // Leaves room under Int32.MaxValue for the truncation notice plus one char; with a
            // 40-char notice the limit is 2147483647 - 40 - 1 = 2147483606.
            var lengthlimit = Int32.MaxValue - Resources.ExpImpWizardLogLinesNotShown.Length - 1;
            bool linesNotShown = false;
            // Reading stops at the first line that would push the text past the limit; that line
            // and every later one are dropped, and the notice is appended once.
            while (sr.Peek() >= 0 && !linesNotShown)
            {
                line = sr.ReadLine();
                if (line.Length + ReadLog.Length < lengthlimit)
                {
                    ReadLog.AppendLine(line);
                }
                else
                {
                    linesNotShown = true;
                }
            }
            if (linesNotShown)
            {
                ReadLog.AppendLine(Resources.ExpImpWizardLogLinesNotShown);
            }

            LogText = ReadLog.ToString();
            sr.Close();

            // Raised last, after the counts and LogText are set, and passes the worker's own
            // completion args.
            if (ExportComplete != null) ExportComplete(this, e);
        }


        public void SaveLog(string LogSaveFile)
        {
            // Copies the log file and overwrites any existing file at the target path.
            File.Copy(Logger.Filename(), LogSaveFile, true);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Unhooks both handlers so the worker no longer calls back into this object.
            if (worker != null)
            {
                worker.RunWorkerCompleted -= OnWorkerComplete;
                worker.DoWork -= Export_DoWork;
            }
        }

        #endregion
    }
}
