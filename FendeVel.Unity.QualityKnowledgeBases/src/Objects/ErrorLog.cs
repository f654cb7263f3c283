/*
 * Holds one log message tied to the locale it came from, with two flags; IsNew starts true and
 * IsHighlight false, and both can be changed afterwards.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class ErrorLog
    {
        public ErrorLog(IQKBLocale locale, string logs)
        {
            this.Locale = locale;
            this.Message = logs;
            this.IsNew = true;
        }

        public IQKBLocale Locale
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            private set;
        }

        public bool IsNew
        {
            get;
            set;
        }

        public bool IsHighlight
        {
            get;
            set;
        }
    }
}
