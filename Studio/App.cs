using System;
using System.Windows;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// The studio program: starts the bootstrapper, which builds the container, the modules and the main window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            var app = new App { ShutdownMode = ShutdownMode.OnMainWindowClose };
            app.Startup += (s, e) => new Bootstrapper().Run();
            app.Run();
        }
    }
}
