namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Represents a job file
    /// </summary>
    public class DMSJobFileInfo
    {
        /// <summary>
        /// Relative job file path, in DMS path form, i.e. Product/Match Code/dftk
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Was the WSDL created or not for this job
        /// </summary>
        public bool IsWsdlCreated { get; set; }
    }
}
