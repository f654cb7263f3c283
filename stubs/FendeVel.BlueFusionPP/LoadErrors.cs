// Stand-in for the native definition engine wrapper: LoadErrors, the problems found while activating a locale.
using System.Collections.Specialized;

namespace FendeVel.BlueFusionPP
{
    public class LoadErrors
    {
        private readonly StringCollection errors = new StringCollection();

        internal void Add(string error)
        {
            errors.Add(error);
        }

        public StringCollection GetErrors()
        {
            return errors;
        }
    }
}
