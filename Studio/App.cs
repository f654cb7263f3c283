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
            // The resources the modules look up from the application (styles, brushes, templates).
            app.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/FendeVel.Unity.Studio;component/Themes/Shared.xaml", UriKind.Relative)
            });
            app.Startup += (s, e) => new Bootstrapper().Run();
            app.Run();
        }
    }
}
