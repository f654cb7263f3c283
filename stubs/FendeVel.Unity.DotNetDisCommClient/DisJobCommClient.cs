// Stand-in for the job client of the data management server client library: posting, fetching and
// deleting files, run requests and their history, loaded services, accounts and access lists. It records
// each request on the DISServerStandIn at its address and answers from what that server keeps; nothing is
// run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DotNetDisCommClient
{
    public class DisJobCommClient : DISDotNetCommClient, IDisJobCommClient
    {
        /// <summary>Error code of a post that would replace an existing file.</summary>
        public const int ErrorFileExists = 17;

        private List<DISGetJobStatusItemRsp> m_statuses = new List<DISGetJobStatusItemRsp>();
        private List<DISGetLoadedObjsItemRsp> m_loaded = new List<DISGetLoadedObjsItemRsp>();

        public DISServerVersionInfo GetServerVersion()
        {
            return Server().Version;
        }

        #region files

        public void GetJobList(DISJobType type, ref IList<string> paths)
        {
            DISServerStandIn server = Server();
            string prefix = DISServerStandIn.Key(type, string.Empty);
            lock (server.Lock)
            {
                paths = server.Files.Keys.Where(k => k.StartsWith(prefix)).Select(k => k.Substring(prefix.Length)).OrderBy(p => p).ToList();
            }
        }

        public void PostJob(string path, string localFileName, DISJobType type, bool copyAndReplace)
        {
            DISServerStandIn server = Server();
            byte[] content = File.ReadAllBytes(localFileName);
            string key = DISServerStandIn.Key(type, path);
            lock (server.Lock)
            {
                if (server.Files.ContainsKey(key) && !copyAndReplace)
                {
                    string message = string.Format("{0} already exists on the server.", path);
                    throw new DISClientException(message, ErrorFileExists, message + "|Detail=|");
                }
                server.Files[key] = content;
                DMSServerObjectType objectType;
                if (TryToObjectType(type, out objectType) && !server.AccessLists.ContainsKey(AclKey(objectType, path)))
                {
                    server.AccessLists[AclKey(objectType, path)] = new DISSecurityACList
                    {
                        Owner = UserName ?? string.Empty,
                        ObjectDefinition = new DISObjectDefinition { Name = DISServerStandIn.NormalizePath(path), Type = objectType },
                        ACElements = new List<DISSecurityACElement>()
                    };
                }
            }
        }

        public void GetJobFile(string path, DISJobType type, string localFileName)
        {
            DISServerStandIn server = Server();
            byte[] content;
            lock (server.Lock)
            {
                if (!server.Files.TryGetValue(DISServerStandIn.Key(type, path), out content))
                    throw new DISClientException(string.Format("{0} was not found on the server.", path));
            }
            File.WriteAllBytes(localFileName, content);
        }

        public void DeleteJob(string path, DISJobType type)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                if (!server.Files.Remove(DISServerStandIn.Key(type, path)))
                    throw new DISClientException(string.Format("{0} was not found on the server.", path));
                DMSServerObjectType objectType;
                if (TryToObjectType(type, out objectType))
                    server.AccessLists.Remove(AclKey(objectType, path));
            }
        }

        /// <summary>Records a WSDL file for each service found; the file holds no description.</summary>
        public DISGenerateWsdlRsp DISGenerateWsdl(string path, DISJobType type)
        {
            DISServerStandIn server = Server();
            DISGenerateWsdlRsp rsp = new DISGenerateWsdlRsp { SuccessList = new List<string>(), ErrList = new List<string>() };
            DISJobType wsdlType = type == DISJobType.RealTimeDataSvcType ? DISJobType.RealTimeDataSvcWsdlType : DISJobType.RealTimeProcessSvcWsdlType;
            lock (server.Lock)
            {
                bool isService = type == DISJobType.RealTimeDataSvcType || type == DISJobType.RealTimeProcessSvcType;
                if (isService && server.Files.ContainsKey(DISServerStandIn.Key(type, path)))
                {
                    server.Files[DISServerStandIn.Key(wsdlType, path)] = new byte[0];
                    rsp.SuccessList.Add(path);
                }
                else
                {
                    rsp.ErrList.Add(path);
                }
            }
            rsp.AllSucceeded = rsp.ErrList.Count == 0;
            return rsp;
        }

        /// <summary>The stand-in does not read job files, so it knows of no job variables.</summary>
        public void GetWorkflowJobParams(string path, DISJobType type, out IList<string> inputs, out IList<string> outputs)
        {
            Server().RequireFile(type, path);
            inputs = new List<string>();
            outputs = new List<string>();
        }

        #endregion

        #region runs

        public void RunArchJob(string path, bool generateStats, IList<DISArchVarValue> variables)
        {
            AddRun(DISJobType.RealTimeBatchType, path, variables, string.Format("Run requested: {0}|GenerateStats={1}", path, generateStats));
        }

        public void RunProfJob(string path, bool append, string reportName, string description, bool generateStats, IList<DISArchVarValue> variables)
        {
            AddRun(DISJobType.ProfileJobType, path, variables, string.Format("Run requested: {0}|Append={1}|Report={2}|Description={3}|GenerateStats={4}", path, append, reportName, description, generateStats));
        }

        private void AddRun(DISJobType type, string path, IList<DISArchVarValue> variables, string request)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                server.RequireFile(type, path);
                DISServerStandIn.JobRun run = new DISServerStandIn.JobRun();
                run.Status = new DISGetJobStatusItemRsp
                {
                    JobId = string.Format("{0}:{1}:{2}", server.Port, server.NextRequestId(), UserName ?? string.Empty),
                    Name = DISServerStandIn.NormalizePath(path),
                    StartTime = DISServerStandIn.Now(),
                    EndTime = -1,
                    Code = DISJobStatusCode.Queued,
                    JobType = type,
                    HasState = false
                };
                run.Log.Add(request);
                foreach (DISArchVarValue v in variables ?? new List<DISArchVarValue>())
                    run.Log.Add(string.Format("{0}={1}", v.Name, v.Value));
                run.Log.Add("Queued; this server runs no jobs.");
                server.Runs.Add(run);
            }
        }

        public int GetJobStatuses(string filter)
        {
            return GetJobStatuses(filter, null);
        }

        public int GetJobStatuses(string filter, string path)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                m_statuses = server.Runs.Select(r => r.Status)
                    .Where(s => path == null || string.Equals(s.Name, DISServerStandIn.NormalizePath(path), StringComparison.OrdinalIgnoreCase))
                    .Select(s => new DISGetJobStatusItemRsp { JobId = s.JobId, Name = s.Name, StartTime = s.StartTime, EndTime = s.EndTime, Code = s.Code, JobType = s.JobType, HasState = s.HasState })
                    .ToList();
            }
            return m_statuses.Count;
        }

        public DISGetJobStatusItemRsp GetJobStatusItem(int index)
        {
            return m_statuses[index];
        }

        public void TerminateJob(string jobId, bool kill)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                DISServerStandIn.JobRun run = FindRun(server, jobId);
                if (run.Status.Code != DISJobStatusCode.Queued && run.Status.Code != DISJobStatusCode.Running)
                    throw new DISClientException(string.Format("Job {0} is not running.", jobId));
                run.Status.Code = DISJobStatusCode.Stopped;
                run.Status.EndTime = DISServerStandIn.Now();
                run.Log.Add(kill ? "Terminated." : "Stopped.");
            }
        }

        public void DeleteJobLog(string jobId)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                server.Runs.Remove(FindRun(server, jobId));
            }
        }

        /// <summary>Writes the run's log; a state is asked for and written only when the run has one.</summary>
        public void GetJobLog(string jobId, string fileName, bool stateOnly, GetJobLogCallbackDelegate callback, IntPtr callbackData)
        {
            DISServerStandIn server = Server();
            List<string> lines;
            lock (server.Lock)
            {
                DISServerStandIn.JobRun run = FindRun(server, jobId);
                if (stateOnly && !run.Status.HasState)
                    return;
                lines = new List<string>(run.Log);
            }
            File.WriteAllLines(fileName, lines.ToArray());
            if (callback != null)
                callback(callbackData);
        }

        public void GetExecutingJobInfo(string jobId, string fileName, int infoFlags)
        {
            DISServerStandIn server = Server();
            string text;
            lock (server.Lock)
            {
                DISGetJobStatusItemRsp s = FindRun(server, jobId).Status;
                text = string.Format("JobId={0}|Name={1}|Code={2}|StartTime={3}|EndTime={4}", s.JobId, s.Name, s.Code, s.StartTime, s.EndTime);
            }
            File.WriteAllText(fileName, text);
        }

        /// <summary>Loaded process services are recorded nowhere, so there is nothing to unload.</summary>
        public void UnloadProcesses()
        {
            Server();
        }

        #endregion

        #region real-time services

        public DISGetLoadedObjsRsp GetLoadedObjs(DISJobType type)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                m_loaded = server.LoadedServices.Select(s => new DISGetLoadedObjsItemRsp { DataOwner = s.DataOwner, File = s.File, Fileowner = s.Fileowner, LdobjOwner = s.LdobjOwner, RequestTime = s.RequestTime, ServiceId = s.ServiceId }).ToList();
                return new DISGetLoadedObjsRsp { Count = m_loaded.Count, SlotsLeft = Math.Max(0, server.MaxLoadedServices - m_loaded.Count) };
            }
        }

        public DISGetLoadedObjsItemRsp GetLoadedObjsItem(int index)
        {
            return m_loaded[index];
        }

        public DISRtUnloadRsp RtUnload(IList<DISRtSvcUnload> services)
        {
            DISServerStandIn server = Server();
            DISRtUnloadRsp rsp = new DISRtUnloadRsp();
            lock (server.Lock)
            {
                foreach (DISRtSvcUnload unload in services ?? new List<DISRtSvcUnload>())
                {
                    DISGetLoadedObjsItemRsp loaded = server.LoadedServices.FirstOrDefault(s => s.ServiceId == unload.ServiceId);
                    if (loaded == null)
                    {
                        rsp.SomeFailed = true;
                        continue;
                    }
                    server.LoadedServices.Remove(loaded);
                    if (unload.Mode == DISRtaUnloadType.DIS_RTA_UNLOAD_KILL)
                        rsp.NumKilled++;
                    else
                        rsp.NumScheduled++;
                }
            }
            return rsp;
        }

        /// <summary>The stand-in does not read service files, so it knows of no fields or variables.</summary>
        public DISRtIoInfoRsp RtIoInfo(string path)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                bool found = server.Files.ContainsKey(DISServerStandIn.Key(DISJobType.RealTimeDataSvcType, path))
                    || server.Files.ContainsKey(DISServerStandIn.Key(DISJobType.RealTimeProcessSvcType, path));
                if (!found)
                    throw new DISClientException(string.Format("{0} was not found on the server.", path));
            }
            return new DISRtIoInfoRsp();
        }

        public DISRtFieldInfoRsp RtInputFieldInfo(int index)
        {
            throw new DISClientException(string.Format("No input field {0}.", index));
        }

        public DISRtFieldInfoRsp RtOutputFieldInfo(int index)
        {
            throw new DISClientException(string.Format("No output field {0}.", index));
        }

        public string RtInputVariableName(int index)
        {
            throw new DISClientException(string.Format("No input variable {0}.", index));
        }

        public string RtOutputVariableName(int index)
        {
            throw new DISClientException(string.Format("No output variable {0}.", index));
        }

        #endregion

        #region security

        public IList<DISSecurityAccount> GetAccounts(DISSecurityAccountType type)
        {
            return GetAccounts(type == DISSecurityAccountType.DIS_SECURITY_GROUP ? DMSSecurityAccountType.GROUP : DMSSecurityAccountType.USER);
        }

        public IList<DISSecurityAccount> GetAccounts(DMSSecurityAccountType type)
        {
            return GetAccounts(type, null);
        }

        /// <summary>The accounts of a kind; asking for one id that is not there is refused.</summary>
        public IList<DISSecurityAccount> GetAccounts(DMSSecurityAccountType type, string accountId)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                List<DISSecurityAccount> accounts = server.Accounts
                    .Where(a => a.AccountDescriptor.Type == type && (accountId == null || a.AccountDescriptor.AccountId == accountId))
                    .Select(Copy).ToList();
                if (accountId != null && accounts.Count == 0)
                    throw new DISClientException(string.Format("Account {0} was not found on the server.", accountId));
                return accounts;
            }
        }

        public void DeleteAccount(DMSSecurityAccountType type, string accountId)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                if (server.Accounts.RemoveAll(a => a.AccountDescriptor.Type == type && a.AccountDescriptor.AccountId == accountId) == 0)
                    throw new DISClientException(string.Format("Account {0} was not found on the server.", accountId));
            }
        }

        /// <summary>Adds the account, or replaces its permissions when it is there.</summary>
        public void SetPermissions(DISSecurityAccount account)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                DISSecurityAccount kept = Copy(account);
                server.Accounts.RemoveAll(a => a.AccountDescriptor.Type == kept.AccountDescriptor.Type && a.AccountDescriptor.AccountId == kept.AccountDescriptor.AccountId);
                server.Accounts.Add(kept);
            }
        }

        public DISSecurityACList GetACL(DMSServerObjectType type, string name)
        {
            DISServerStandIn server = Server();
            lock (server.Lock)
            {
                DISSecurityACList acl;
                if (!server.AccessLists.TryGetValue(AclKey(type, name), out acl))
                    throw new DISClientException(string.Format("{0} was not found on the server.", name));
                return Copy(acl);
            }
        }

        public DISSecurityACList GetACL(DISJobType type, string path)
        {
            DMSServerObjectType objectType;
            if (!TryToObjectType(type, out objectType))
                throw new DISClientException(string.Format("{0} has no access list.", path));
            return GetACL(objectType, path);
        }

        public void SetACL(DISSecurityACList acl)
        {
            DISServerStandIn server = Server();
            string key = AclKey(acl.ObjectDefinition.Type, acl.ObjectDefinition.Name);
            lock (server.Lock)
            {
                if (!server.AccessLists.ContainsKey(key))
                    throw new DISClientException(string.Format("{0} was not found on the server.", acl.ObjectDefinition.Name));
                server.AccessLists[key] = Copy(acl);
            }
        }

        #endregion

        #region helpers

        private static DISServerStandIn.JobRun FindRun(DISServerStandIn server, string jobId)
        {
            DISServerStandIn.JobRun run = server.Runs.FirstOrDefault(r => r.Status.JobId == jobId);
            if (run == null)
                throw new DISClientException(string.Format("Job {0} was not found on the server.", jobId));
            return run;
        }

        private static bool TryToObjectType(DISJobType type, out DMSServerObjectType objectType)
        {
            switch (type)
            {
                case DISJobType.RealTimeBatchType: objectType = DMSServerObjectType.BatchJob; return true;
                case DISJobType.ProfileJobType: objectType = DMSServerObjectType.ProfileJob; return true;
                case DISJobType.RealTimeDataSvcType: objectType = DMSServerObjectType.DataService; return true;
                case DISJobType.RealTimeProcessSvcType: objectType = DMSServerObjectType.ProcessService; return true;
                case DISJobType.DSNType: objectType = DMSServerObjectType.Dsn; return true;
                case DISJobType.DSNSavedConnType: objectType = DMSServerObjectType.DsnSavedConnection; return true;
                default: objectType = default(DMSServerObjectType); return false;
            }
        }

        private static string AclKey(DMSServerObjectType type, string name)
        {
            return type + "|" + DISServerStandIn.NormalizePath(name);
        }

        private static DISSecurityAccount Copy(DISSecurityAccount a)
        {
            return new DISSecurityAccount
            {
                AccountDescriptor = new DISSecurityAccountDescriptor { AccountId = a.AccountDescriptor.AccountId, Type = a.AccountDescriptor.Type },
                Permissions = a.Permissions == null ? null : a.Permissions.Select(p => new DISCmdPermissionElement { AccessValue = p.AccessValue, Description = p.Description, PermissionBit = p.PermissionBit }).ToList()
            };
        }

        private static DISSecurityACList Copy(DISSecurityACList acl)
        {
            return new DISSecurityACList
            {
                Owner = acl.Owner,
                ObjectDefinition = new DISObjectDefinition { Name = DISServerStandIn.NormalizePath(acl.ObjectDefinition.Name), Type = acl.ObjectDefinition.Type },
                ACElements = acl.ACElements == null ? null : acl.ACElements.Select(e => new DISSecurityACElement { AccountId = e.AccountId, Permission = e.Permission }).ToList()
            };
        }

        #endregion
    }
}
