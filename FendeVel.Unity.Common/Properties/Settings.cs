using System.Configuration;

namespace FendeVel.Unity.Common.Properties
{
    /// <summary>
    /// The studio's shared user settings. Partial: each group of settings may sit in a file of its own
    /// (Settings.*.cs).
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }
    }
}
