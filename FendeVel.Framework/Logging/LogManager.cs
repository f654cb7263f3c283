/*
 * Keeps one Logger per name in a dictionary guarded by a lock, so calls to GetLogger with the same
 * name from any thread get the same instance. Each Logger method passes its level to Write, which
 * formats one line with the invariant culture and hands it to Trace. This class applies no level
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace FendeVel.Framework.Logging
{
    /// <summary>
    /// Hands out one logger per name. Every message, at any level, is written as one line
    /// ("time level [thread] name - message") to System.Diagnostics.Trace, where the host's trace listeners
    /// (config file, debugger) pick it up.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Entries are only ever added, never removed, so there is one entry per distinct name
        /// asked for.
        /// </summary>
        private static readonly Dictionary<string, ILog> loggers = new Dictionary<string, ILog>();

        public static ILog GetLogger(string name)
        {
            // A null name is stored as the empty string, so GetLogger(null) and GetLogger("")
            // share one logger.
            name = name ?? string.Empty;
            lock (loggers)
            {
                ILog logger;
                if (!loggers.TryGetValue(name, out logger))
                {
                    logger = new Logger(name);
                    loggers.Add(name, logger);
                }
                return logger;
            }
        }

        public static ILog GetLogger(Type type)
        {
            // Keyed by the type's full name, so GetLogger(typeof(X)) and GetLogger with that same
            // full name share a logger.
            return GetLogger(type.FullName);
        }

        internal static void Write(string name, LogLevel level, object message, Exception exception)
        {
            // The level is left-aligned in five characters so columns line up. Example: Info from
            // thread 7 for logger "Db" with message "open" gives the timestamp, then "INFO  [7] Db
            // - open", with two spaces after INFO.
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss,fff} {1,-5} [{2}] {3} - {4}",
                DateTime.Now, level.ToString().ToUpperInvariant(), System.Threading.Thread.CurrentThread.ManagedThreadId, name, message);
            // The exception's ToString goes on the lines after the message.
            if (exception != null) line += Environment.NewLine + exception;
            Trace.WriteLine(line);
        }

        private sealed class Logger : ILog
        {
            public Logger(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            public void Debug(object message) { Write(Name, LogLevel.Debug, message, null); }

            public void Debug(object message, Exception exception) { Write(Name, LogLevel.Debug, message, exception); }

            public void Info(object message) { Write(Name, LogLevel.Info, message, null); }

            public void Info(object message, Exception exception) { Write(Name, LogLevel.Info, message, exception); }

            public void InfoFormat(string format, params object[] args) { Write(Name, LogLevel.Info, Format(format, args), null); }

            public void Warn(object message) { Write(Name, LogLevel.Warn, message, null); }

            public void Warn(object message, Exception exception) { Write(Name, LogLevel.Warn, message, exception); }

            public void Error(object message) { Write(Name, LogLevel.Error, message, null); }

            public void Error(object message, Exception exception) { Write(Name, LogLevel.Error, message, exception); }

            public void ErrorFormat(string format, params object[] args) { Write(Name, LogLevel.Error, Format(format, args), null); }

            private static string Format(string format, object[] args)
            {
                // With no arguments the format string passes through untouched, so a plain message
                // containing braces, such as "{x}", is not run through string.Format.
                return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            }
        }
    }
}
