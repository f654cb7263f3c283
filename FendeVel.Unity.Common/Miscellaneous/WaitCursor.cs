using System;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// Shows the wait cursor over the application until disposed, then puts back the cursor that was there.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor _previous;

        public WaitCursor()
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previous;
        }
    }
}
