namespace FendeVel.Unity.Repository
{
    public static class CommonFuncs
    {
        /// <summary>The extension of the last name of a '/' or '\' separated path, without its dot; empty when it has none.</summary>
        public static string GetExtensionFromFullPath(string path)
        {
            string name = (path ?? string.Empty).Replace('\\', '/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? string.Empty : name.Substring(dot + 1);
        }
    }
}
