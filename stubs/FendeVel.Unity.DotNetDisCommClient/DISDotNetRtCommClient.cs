// Stand-in for the real-time client of the data management server client library. It checks the
// service is on the DISServerStandIn, records a data service as loaded there (as a server does when a
// service is called), and runs nothing: a call returns no output variables, fields or rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DotNetDisCommClient
{
    public class DISDotNetRtCommClient : DISDotNetCommClient, IDisRtCommClient
    {
        private readonly string m_job;
        private readonly string[] m_fieldNames;
        private readonly List<string[]> m_rows = new List<string[]>();

        public DISDotNetRtCommClient(string job, int numFields)
        {
            m_job = job;
            m_fieldNames = new string[Math.Max(0, numFields)];
        }

        public void SetInfieldInfo(int index, string name, DmsFieldDefType type, int length)
        {
            m_fieldNames[index] = name;
        }

        public void AddRow()
        {
            m_rows.Add(new string[m_fieldNames.Length]);
        }

        public void SetDataValue(int index, string value)
        {
            if (m_rows.Count == 0)
                throw new DISClientException("No row was added.");
            m_rows[m_rows.Count - 1][index] = value;
        }

        public void Run()
        {
            Run(null);
        }

        public void Run(IList<DISArchVarValue> variables)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                server.RequireFile(DISJobType.RealTimeDataSvcType, m_job);
                string file = DISServerStandIn.NormalizePath(m_job);
                if (!server.LoadedServices.Exists(s => string.Equals(s.File, file, StringComparison.OrdinalIgnoreCase)))
                {
                    if (server.LoadedServices.Count >= server.MaxLoadedServices)
                        throw new DISClientException("No service slots are left on the server.");
                    server.LoadedServices.Add(new DISGetLoadedObjsItemRsp
                    {
                        File = file,
                        Fileowner = UserName ?? string.Empty,
                        DataOwner = string.Empty,
                        LdobjOwner = UserName ?? string.Empty,
                        RequestTime = DateTime.Now.ToString(CultureInfo.InvariantCulture),
                        ServiceId = server.NextServiceId()
                    });
                }
            }
        }

        public int OutputNumMacros()
        {
            return 0;
        }

        public DISRtOutMacroRsp OutputMacro(int index)
        {
            throw new DISClientException(string.Format("No output variable {0}.", index));
        }

        public int OutputNumFields()
        {
            return 0;
        }

        public DISRtFieldInfoRsp OutputFieldInfo(int index)
        {
            throw new DISClientException(string.Format("No output field {0}.", index));
        }

        public int OutputNumRows()
        {
            return 0;
        }

        public string OutputData(int field, int row)
        {
            throw new DISClientException(string.Format("No output value {0},{1}.", field, row));
        }

        public DISRunWorkflowServiceRsp RunWorkflowService(string path, IList<DISArchVarValue> variables)
        {
            Server().RequireFile(DISJobType.RealTimeProcessSvcType, path);
            return new DISRunWorkflowServiceRsp { Outputs = new List<DISArchVarValue>() };
        }
    }
}
