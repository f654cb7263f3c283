using System;

namespace FendeVel.Framework.Logging
{
    /// <summary>
    /// A named logger. Messages go to the log sinks of <see cref="LogManager"/> with their level.
    /// </summary>
    public interface ILog
    {
        string Name { get; }

        void Debug(object message);

        void Debug(object message, Exception exception);

        void Info(object message);

        void Info(object message, Exception exception);

        void InfoFormat(string format, params object[] args);

        void Warn(object message);

        void Warn(object message, Exception exception);

        void Error(object message);

        void Error(object message, Exception exception);

        void ErrorFormat(string format, params object[] args);
    }
}
