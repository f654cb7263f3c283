using System;
using FendeVel.Unity.DotNetDisCommClient;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// Creates real-time comm clients for integration server jobs through the shared Instance; the
    /// constructor is protected, so other code cannot create its own factory.
    /// </summary>
    public class DmsRtCommClientFactory : IDmsRtCommClientFactory
    {
        /// <summary>
        /// Gets a singleton instance of this factory
        /// </summary>
        public static IDmsRtCommClientFactory Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Creates a disCommClient
        /// </summary>
        /// <param name="strJob">the DIS job</param>
        /// <param name="iNumFields">the number of fields required for this job</param>
        public static IDisRtCommClient CreateDisRtCommClient(string strJob, Int32 iNumFields)
        {
            return new DISDotNetRtCommClient(strJob, iNumFields);
        }

        /// <summary>
        /// Creates a disCommClient
        /// </summary>
        /// <param name="strJob">the DIS job</param>
        public IDisRtCommClient Create(string strJob)
        {
            // With no field count given, the job is created with one field.
            return CreateDisRtCommClient(strJob, 1);
        }

        /// <summary>
        /// Creates a disCommClient
        /// </summary>
        /// <param name="iNumFields">the number of fields required for this job</param>
        public IDisRtCommClient Create(string strJob, int iNumFields)
        {
            return CreateDisRtCommClient(strJob, iNumFields);
        }

        protected DmsRtCommClientFactory()
        {
        }

        /// <summary>
        /// The instance is created once, during static initialization, before Instance is first
        /// read.
        /// </summary>
        static readonly IDmsRtCommClientFactory s_Instance = new DmsRtCommClientFactory();
    }
}
