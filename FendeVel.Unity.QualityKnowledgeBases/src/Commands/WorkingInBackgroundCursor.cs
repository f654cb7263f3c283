/*
 * Shows the WPF app-starting cursor from construction until Dispose, for wrapping background work
 * in a using block. Both ends go through the application's dispatcher: on the UI thread the cursor
 * changes at once, otherwise the change is queued with BeginInvoke and the caller does not wait.
 * With no current Application, both do nothing.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;

namespace FendeVel.Unity.QualityKnowledgeBases.Commands {
    /// <summary>
    /// Using this class will allow display "buzy cursor" while some operation will run in the background thread
    /// </summary>
    public class WorkingInBackgroundCursor : IDisposable {

        Action Set = new Action(() => {
            Mouse.OverrideCursor = Cursors.AppStarting;
        });

        Action Reset = new Action(() => {
            Mouse.OverrideCursor = null;
        });

        public WorkingInBackgroundCursor() {

            if (Application.Current == null)
                return;

            if (Application.Current.Dispatcher.CheckAccess())
                Set();
            else
                Application.Current.Dispatcher.BeginInvoke(Set);
        }

        public void Dispose() {

            if (Application.Current == null)
                return;

            if (Application.Current.Dispatcher.CheckAccess())
                Reset();
            else
                Application.Current.Dispatcher.BeginInvoke(Reset);
        }
    }
}
