/*
 * Runs an ImportProject on a BackgroundWorker and exposes its outcome through properties that
 * raise PropertyChanged. Import keeps the project and logger, sets IsWorking, and starts a worker
 * built for that call. Import_DoWork executes the import unless the project reports an abort.
 * OnWorkerComplete gathers warning and error counts from the logger and added, mangled and ignored
 * counts from the project, closes the logger, loads its file into LogText and raises
 * ImportComplete. The flow matches ExportHandler apart from the abort check, the extra counts and
 * the worker created per call.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using FendeVel.QKBDIME;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Transport
{

    public class ImportHandler : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // Database used and file output can be read from P. We dont
        // need seperate properties for those.
        public ImportProject Project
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
        /// Occurs when the import operation has completed its work.
        /// </summary>
        public event RunWorkerCompletedEventHandler ImportComplete;


        private bool _importSuccess = false;
        public bool ImportSuccess
        {
            get
            {
                return _importSuccess;
            }
            private set
            {
                _importSuccess = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ImportSuccess"));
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
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CountWarnings"));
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
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CountErrors"));
            }
        }

        private uint _countAdded = 0;
        public uint CountAdded
        {
            get
            {
                return _countAdded;
            }
            private set
            {
                _countAdded = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CountAdded"));
            }
        }

        private uint _countMangled = 0;
        public uint CountMangled
        {
            get
            {
                return _countMangled;
            }
            private set
            {
                _countMangled = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CountMangled"));
            }
        }

        private uint _countIgnored = 0;
        public uint CountIgnored
        {
            get
            {
                return _countIgnored;
            }
            private set
            {
                _countIgnored = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CountIgnored"));
            }
        }

        /// <summary>
        /// Nothing is set up here; the worker and its handlers come from each Import call.
        /// </summary>
        public ImportHandler()
        {
        }

        /// <summary>
        /// Triggers the import script.
        /// </summary>
        /// <returns></returns>
        public BackgroundWorker Import(ImportProject project, FileLogger logger)
        {
            Project = project;
            Logger = logger;

            IsWorking = true;

            // A new worker is built for each call, so there is no busy worker to collide with, and
            // its handlers are attached to that worker only.
            var worker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            worker.RunWorkerCompleted += OnWorkerComplete;
            worker.DoWork += Import_DoWork;
            worker.RunWorkerAsync();

            return worker;
        }

        /// <summary>
        /// Runs the import script on a background thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Import_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // When Aborted returns anything other than NoError, ImportExecute is skipped and
                // the result is still true; ImportSuccess then depends only on the logger's error
                // count.
                if (Project.Aborted() == ImportProject.ImportError.NoError)
                {
                    Project.ImportExecute();
                }
            }
            catch (Exception)
            {
                // Any exception from the abort check or the import becomes a false result, which
                // OnWorkerComplete reads through e.Result.
                e.Result = false;
                return;
            }

            e.Result = true;
        }

        void OnWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            IsWorking = false;

            CountWarnings = Logger.CountWarnings();
            CountErrors = Logger.CountErrors();
            // The project counts are read only when a project is set; otherwise they keep their
            // earlier values.
            if (Project != null)
            {
                CountAdded = (uint)Project.NumAdded();
                CountMangled = (uint)Project.NumMangled();
                CountIgnored = (uint) Project.NumIgnored();
            }
            // Both conditions must hold: a run that completes with 3 warnings and 0 errors
            // succeeds, but the same run with 1 error fails.
            ImportSuccess = ((bool)e.Result) && (CountErrors == 0);

            // Closed before its file is opened for reading below.
            Logger.Close();

            //Limit to 2GB
            var sr = new StreamReader(Logger.Filename());
            string line;
            var ReadLog = new StringBuilder();
            // Keeps room under Int32.MaxValue for the truncation notice plus one char, for example
            // 2147483647 - 40 - 1 = 2147483606 with a 40-char notice.
            var lengthlimit = Int32.MaxValue - Resources.ExpImpWizardLogLinesNotShown.Length - 1;
            bool linesNotShown = false;
            // Stops at the first line that would exceed the limit; that line and all later ones
            // are dropped, and the notice is added once.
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

            // Raised only after the counts and LogText are final, with the worker's own completion
            // args.
            if (ImportComplete != null) ImportComplete(this, e);
        }


        public void SaveLog(string LogSaveFile)
        {
            // Copies the log file and overwrites any existing file at the target path.
            File.Copy(Logger.Filename(), LogSaveFile, true);
        }

    }
}
