namespace FendeVel.Unity.IntegrationServers.Objects {
    /// <summary>
    /// Common DMS constants
    /// </summary>
    public static class DmsConstants {
        /// <summary>
        /// Returns the DMS container type name for Batch
        /// </summary>
        public static string BatchContainerType {
            get { return "Batch"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Profile
        /// </summary>
        public static string ProfileContainerType {
            get { return "Profile"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Real-Time Data Services
        /// </summary>
        public static string RealTimeDataContainerType {
            get { return "RealTimeDataService"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Real-Time Process Services
        /// </summary>
        public static string RealTimeProcessContainerType {
            get { return "RealTimeProcessService"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Repository Config files
        /// </summary>
        public static string RepositoryConfigContainerType {
            get { return "RepositoryConfig"; }
        }

        /// <summary>
        /// Returns the DMS container type name for DSN files
        /// </summary>
        public static string DsnContainerType {
            // This exact text, space included, is what the server matches as a container type
            // name, so it cannot be changed to a single word.
            get { return "DSN Connection"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Saved Connections
        /// </summary>
        public static string DsnSavedConnectionContainerType {
            // This text shares its "DSN" prefix with DsnContainerType, so a prefix test on
            // container names cannot tell the two apart.
            get { return "DSN Saved Connection"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Proc Svc Wsdl
        /// </summary>
        public static string ProcSvcWsdlContainerType {
            get { return "ProcSvcWsdl"; }
        }

        /// <summary>
        /// Returns the DMS container type name for Data Svc Wsdl
        /// </summary>
        public static string DataSvcWsdlContainerType {
            get { return "DataSvcWsdl"; }
        }

        /// <summary>
        /// Returns the process job file extension (djf)
        /// </summary>
        public static string ProcessJobFileExtension {
            // Each extension carries its leading dot, so it can be compared directly against the
            // result of Path.GetExtension.
            get { return ".djf"; }
        }

        /// <summary>
        /// Returns the data job file extension (ddf)
        /// </summary>
        public static string DataJobFileExtension {
            get { return ".ddf"; }
        }

        /// <summary>
        /// Returns the architect job file extension (dmc)
        /// </summary>
        public static string ArchitectJobFileExtension {
            get { return ".dmc"; }
        }

        /// <summary>
        /// Returns the profile job file extension (pfi)
        /// </summary>
        public static string ProfileJobFileExtension {
            get { return ".pfi"; }
        }

        /// <summary>
        /// Returns the DSN file extension (dftk)
        /// </summary>
        public static string DSNFileExtension {
            get { return ".dftk"; }
        }

        /// <summary>
        /// Returns the dsn connection file extension (tcfg)
        /// </summary>
        public static string DSNSavedConnectionExtension {
            get { return ".tcfg"; }
        }

        /// <summary>
        /// Returns the dsn odbc connection file extension (cfg)
        /// </summary>
        public static string DSNSavedOdbcConnectionExtension {
            // This extension also ends the saved connection extension ".tcfg", so an EndsWith test
            // for ".cfg" matches both kinds of file.
            get { return ".cfg"; }
        }

        /// <summary>
        /// Returns the process service wsdl file extension (wsdl)
        /// </summary>
        public static string ProcSvcWsdlFileExtension {
            // The process and data service WSDL files share this extension, so only the container
            // type tells them apart.
            get { return ".wsdl"; }
        }

        /// <summary>
        /// Returns the data service wsdl file extension (wsdl)
        /// </summary>
        public static string DataSvcWsdlFileExtension {
            // This is the same value as ProcSvcWsdlFileExtension, so the extension alone cannot
            // give the service kind.
            get { return ".wsdl"; }
        }
    }
}
