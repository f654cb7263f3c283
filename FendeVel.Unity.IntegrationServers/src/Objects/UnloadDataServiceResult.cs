/*
 * Carries the killed and scheduled counts and the failure flag of a real-time unload response,
 * either copied from the response or set directly.
 */
using System;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class UnloadDataServiceResult : IUnloadDataServiceResult
    {
        public UnloadDataServiceResult() { }
        public UnloadDataServiceResult(DISRtUnloadRsp rsp) {
            NumKilled = rsp.NumKilled;
            NumScheduled = rsp.NumScheduled;
            SomeFailed = rsp.SomeFailed;
        }

        public int NumKilled
        {
            get;
            set;
        }
        public int NumScheduled
        {
            get;
            set;
        }
        public bool SomeFailed
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Pipe-separated form: 2 killed, 1 scheduled and no failures gives
            // NumKilled=2|NumScheduled=1|SomeFailed=False.
            return String.Format("NumKilled={0}|NumScheduled={1}|SomeFailed={2}", NumKilled, NumScheduled, SomeFailed);
        }
    }
}
