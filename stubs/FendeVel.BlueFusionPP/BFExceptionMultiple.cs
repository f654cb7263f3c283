// Stand-in for the native definition engine wrapper: BFExceptionMultiple, an engine failure carrying several messages.
using System;
using System.Collections.Specialized;

namespace FendeVel.BlueFusionPP
{
    public class BFExceptionMultiple : Exception
    {
        private readonly StringCollection errors = new StringCollection();

        public BFExceptionMultiple(params string[] messages)
            : base(string.Join(Environment.NewLine, messages))
        {
            errors.AddRange(messages);
        }

        public StringCollection GetErrors()
        {
            return errors;
        }
    }
}
