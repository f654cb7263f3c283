using System.Configuration;
using FendeVel.Unity.Serializer;

namespace FendeVel.Windows.Forms.Properties
{
    /// <summary>User settings of the connection filters.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>Filters by "&lt;connection type&gt;.&lt;connection name&gt;".</summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public SerializableDictionary<string, string> FilterDictionary
        {
            get { return (SerializableDictionary<string, string>)this["FilterDictionary"]; }
            set { this["FilterDictionary"] = value; }
        }
    }
}
