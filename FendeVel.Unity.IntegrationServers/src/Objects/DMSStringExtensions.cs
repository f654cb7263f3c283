namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>DMSCommon's path conversion, in the extension form some callers use.</summary>
    public static class DMSStringExtensions
    {
        public static string ConvertForwardSlashToBackSlash(this string fullName)
        {
            return DMSCommon.ConvertForwardSlashToBackSlash(fullName);
        }
    }
}
