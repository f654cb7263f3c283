using System.Configuration;

namespace FendeVel.Unity.Common.Views.MetadataOptions
{
    public static class MetadataOptionsUtil
    {
        /// <summary>The application setting naming the metadata (authentication) server.</summary>
        public const string MetadataServerSetting = "MetadataServer";

        /// <summary>True when the application's configuration names a metadata server.</summary>
        public static bool IsAuthServerDefined()
        {
            return !string.IsNullOrEmpty(ConfigurationManager.AppSettings[MetadataServerSetting]);
        }
    }
}
