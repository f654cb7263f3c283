// Stand-in for the .qar package engine: FileLogger, the log of one export or import, kept in a temporary file.
using System;
using System.IO;

namespace FendeVel.QKBDIME
{
    public class FileLogger
    {
        private readonly string filename;
        private StreamWriter writer;
        private uint warnings;
        private uint errors;

        public FileLogger()
        {
            filename = Path.Combine(Path.GetTempPath(), "qkbdime-" + Guid.NewGuid().ToString("N") + ".log");
            writer = new StreamWriter(filename);
        }

        private void Write(string level, string message)
        {
            lock (this)
            {
                if (writer != null)
                {
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", DateTime.Now, level, message);
                }
            }
        }

        public void Info(string message) { Write("INFO", message); }

        public void Warning(string message) { warnings++; Write("WARNING", message); }

        public void Error(string message) { errors++; Write("ERROR", message); }

        public uint CountWarnings() { return warnings; }

        public uint CountErrors() { return errors; }

        public string Filename() { return filename; }

        public void Close()
        {
            lock (this)
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
            }
        }

        /// <summary>Closes the log and deletes its file.</summary>
        public void Release()
        {
            Close();
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }
    }
}
