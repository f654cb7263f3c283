/*
 * Owns a list of stream readers for job logs. Callers add readers to JobLogs directly, and Dispose
 * disposes the readers and drops the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    class DmsStreamedFileCollection : IDmsStreamedFileCollection
    {
        private IList<StreamReader> fileDataColl = new List<StreamReader>();
        public IList<StreamReader> JobLogs
        {
            get
            {
                return fileDataColl;
            }
        }
        /// <summary>
        /// After Dispose, JobLogs returns null. A second Dispose does nothing because of the null
        /// check, and an exception from a reader ends the loop without rethrowing.
        /// </summary>
        public void Dispose()
        {
            if (fileDataColl != null)
            {
                try
                {
                    foreach (StreamReader sr in fileDataColl)
                    {
                        sr.Dispose();
                    }
                }
                catch(Exception)
                {
                   // if no log files present (aka Neg 1 response DI-814)
                }
            }
            fileDataColl = null;
        }
    }
}
