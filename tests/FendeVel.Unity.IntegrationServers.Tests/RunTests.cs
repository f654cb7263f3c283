/*
 * Tests running jobs on a connected server, and what the run history, job info and loaded-service
 * lists show afterwards. Each test builds a fresh Env, connects a DataMgmtServerService and posts
 * job files with Env.Post. Where a call goes through the management layer, the test wraps the
 * service with Env.Servers. Vars turns alternating names and values into string variable pairs for
 * the run methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Services;
using Xunit;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>Job runs, run history, stopping, logs, loaded data services and real-time tests.</summary>
    public class RunTests
    {
        private readonly Env _env = new Env();

        private static IList<IDmsVariableNameValuePair> Vars(params string[] nameValues)
        {
            var list = new List<IDmsVariableNameValuePair>();
            // Names and values are read in pairs, stepping by two, so the argument count must be
            // even or nameValues[i + 1] goes out of range.
            for (int i = 0; i < nameValues.Length; i += 2)
                list.Add(new DmsVariableNameStringValuePair(nameValues[i], nameValues[i + 1], false));
            return list;
        }

        [Fact]
        public void BatchRun_IsQueuedInTheJobsRunHistory_WithItsRequestAndOwner()
        {
            DataMgmtServerService dms = _env.Connected();
            IDMSEntity job = _env.Post(dms, "Batch", "sales/daily.ddf");
            var run = new List<IDMSEntity>();
            // The handler records each entity the service reports as run.
            dms.JobEntityRun += (s, e) => run.Add(e.Entity);

            dms.RunArchJob(job, true, Vars("REGION", "EU", "UNSET", null));

            Assert.Same(job, run.Single());
            // The first run on this test's server is expected to have request id 1. The run's name
            // is the file name without its folder or extension.
            IDMSRunHistory history = dms.GetRunHistory(job, null).Single();
            Assert.Equal(DmsJobExecutionState.Queued, history.RunState);
            Assert.Equal("1", history.RequestId);
            Assert.Equal("Batch", history.ContainerType);
            Assert.Equal("DMSDataJob", history.Type);
            Assert.Equal("daily", history.Name);
            Assert.Equal(dms.ID, history.SvcID);
            Assert.Equal("DataJob", history.ObjectType);
            Assert.NotNull(history.StartTimeUtc);
            // A queued run has a start time but no end time yet.
            Assert.Null(history.EndTimeUtc);

            string info = dms.GetExecutingJobInfo(history.JobId).ReadToEnd();
            Assert.Contains(history.JobId, info);
        }

        [Fact]
        public void ExecutingJobInfo_OfARunTheServerNoLongerHas_ReportsTheServersError()
        {
            DataMgmtServerService dms = _env.Connected();
            ManagementServersService servers = _env.Servers(dms);

            string error;
            // The row names the service by SvcID and a job id the server never had. The result is
            // null, and the server's message comes back through error.
            Assert.Null(servers.GetExecutingJobInfo(new RunRow { SvcID = dms.ID, JobId = "77" }, out error));
            Assert.Contains("Job 77 was not found on the server.", error);
        }

        [Fact]
        public void ProfileRun_ThroughTheServersService_AndHistoryPerFolderAndServer()
        {
            DataMgmtServerService dms = _env.Connected();
            ManagementServersService servers = _env.Servers(dms);
            IDMSEntity profile = _env.Post(dms, "Profile", "p/customers.pfi");
            IDMSEntity batch = _env.Post(dms, "Batch", "b.ddf");

            servers.RunProfileJob(profile, true, "customers", "nightly", false, Vars("TABLE", "CUST"));
            dms.RunArchJob(batch, false, Vars());

            // History can be asked of a job, its folder or the container's root folder, and the
            // folder and root each show only the profile run.
            IDMSEntity profileRoot = dms.GetRequiredFolders().Single(f => f.ContainerType == "Profile");
            IDMSEntity pFolder = dms.GetJobInfoEntityListContainer(profileRoot).FolderEntities.Single();
            Assert.Equal("customers", dms.GetRunHistory(pFolder, null).Single().Name);
            Assert.Equal("customers", dms.GetRunHistory(profileRoot, null).Single().Name);
            Assert.Equal("DMSProfileJob", dms.GetRunHistory(profile, null).Single().Type);
            // History can also be asked by path with a null entity. Together with the batch job's
            // history, this counts both runs.
            Assert.Equal(2, dms.GetRunHistory(null, "p/customers.pfi").Count + dms.GetRunHistory(batch, null).Count);
        }

        [Fact]
        public void RunMethods_AcceptOnlyTheirOwnKindOfJob()
        {
            DataMgmtServerService dms = _env.Connected();
            IDMSEntity batch = _env.Post(dms, "Batch", "b.ddf");
            IDMSEntity profile = _env.Post(dms, "Profile", "p.pfi");

            // Running a profile as a batch job, or the reverse, throws and leaves no history.
            Assert.Throws<InvalidOperationException>(() => dms.RunArchJob(profile, false, Vars()));
            Assert.Throws<InvalidOperationException>(() => dms.RunProfileJob(batch, false, "r", "d", false, Vars()));
            Assert.Empty(dms.GetRunHistory(batch, null));
        }

        [Fact]
        public void StopThenDelete_RunHistory_OnlyFinishedRunsAreDeleted()
        {
            DataMgmtServerService dms = _env.Connected();
            ManagementServersService servers = _env.Servers(dms);
            IDMSEntity job = _env.Post(dms, "Batch", "b.ddf");
            dms.RunArchJob(job, false, Vars());
            dms.RunArchJob(job, false, Vars());
            IList<IDMSRunHistory> runs = dms.GetRunHistory(job, null).ToList();

            // Both runs are still queued, so none is deleted.
            Assert.Equal(0, dms.DeleteJobData(runs));
            Assert.Equal(2, dms.GetRunHistory(job, null).Count);

            IList<IDmsItemErrorInfo<IDMSRunHistory>> errors;
            servers.StopJobs(new[] { runs[0] }, out errors);
            Assert.Empty(errors);
            // RefreshRunHistory rereads the run, which is now stopped and has an end time.
            IDMSRunHistory stopped = dms.RefreshRunHistory(runs[0]);
            Assert.Equal(DmsJobExecutionState.Stopped, stopped.RunState);
            Assert.NotNull(stopped.EndTimeUtc);

            servers.StopJobs(new[] { runs[0] }, out errors);
            // Stopping the already stopped run is reported per run in errors as a
            // DISClientException rather than thrown.
            Assert.IsType<DISClientException>(errors.Single().Error);

            // Only the stopped run is finished, so one of the two is deleted and the other
            // remains.
            Assert.Equal(1, dms.DeleteJobData(runs));
            Assert.Equal(runs[1].JobId, dms.GetRunHistory(job, null).Single().JobId);
        }

        [Fact]
        public void HistoryReadOnce_IsServedFromTheCacheUntilTheModeChanges()
        {
            DataMgmtServerService dms = _env.Connected();
            // A second service on the same server starts a run that dms does not see while it
            // serves its cached history.
            DataMgmtServerService other = _env.Connected();
            IDMSEntity job = _env.Post(dms, "Batch", "b.ddf");
            dms.RunArchJob(job, false, Vars());

            // With GetJobHistoryOnceFromDMServer set, dms keeps returning the history it has
            // already read.
            dms.GetJobHistoryOnceFromDMServer = true;
            Assert.Single(dms.GetRunHistory(job, null));
            other.RunArchJob(job, false, Vars());
            Assert.Single(dms.GetRunHistory(job, null));

            // Clearing the flag makes dms read the server again, so it sees both runs.
            dms.GetJobHistoryOnceFromDMServer = false;
            Assert.Equal(2, dms.GetRunHistory(job, null).Count);
        }

        [Fact]
        public void DataServiceTest_LoadsTheService_WhichIsListedAndUnloaded()
        {
            DataMgmtServerService dms = _env.Connected();
            ManagementServersService servers = _env.Servers(dms);
            IDMSEntity service = _env.Post(dms, "RealTimeDataService", "svc/lookup.ddf");
            IDMSEntity other = _env.Post(dms, "RealTimeDataService", "other.ddf");
            var table = DmsRtDataTable.CreateEmptyDataTable();
            table.FieldDefinitions.Add(new DmsFieldDefinition("NAME", DmsFieldDefType.CHAR, 20));
            table.Rows.Add(new DmsDataRow(new List<string> { "x" }));

            // A test with one input row is expected to return no out variables and no rows, and
            // leaves the service loaded. The second service is run with null variables.
            IRunRtDataServiceResult result = servers.RunRtDataService(service, Vars("V", "1"), table);
            servers.RunRtDataService(other, null, table);

            Assert.Empty(result.OutVarValues);
            Assert.Empty(result.DataTable.Rows);
            IDMSDataServiceInfo loaded = dms.GetLoadedDataServices(service).Single();
            Assert.Equal("lookup", loaded.Name);
            int slots;
            // This overload lists every service loaded on the server, both here, and gives the
            // slot count, 8 here.
            Assert.Equal(2, dms.GetLoadedDataServices(out slots).Count());
            Assert.Equal(8, slots);

            // The kill unload removes the service, and a plain unload of the now unloaded service
            // then reports that some failed.
            Assert.Equal(1, dms.UnloadDataServiceKill(new[] { loaded }).NumKilled);
            Assert.Empty(dms.GetLoadedDataServices(service));
            Assert.True(dms.UnloadDataService(new[] { loaded }).SomeFailed);
        }

        [Fact]
        public void ProcessServiceTest_RunsOnlyAPostedProcessService()
        {
            DataMgmtServerService dms = _env.Connected();
            IDMSEntity service = _env.Post(dms, "RealTimeProcessService", "flow.djf");
            IDMSEntity data = _env.Post(dms, "RealTimeDataService", "data.ddf");

            Assert.Empty(dms.RunRtProcessService(service, Vars("A", "1")));
            // A data service entity is refused with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => dms.RunRtProcessService(data, Vars()));
            dms.Delete(service);
            // Once the process service is deleted, the server's error surfaces as a
            // DISClientException.
            Assert.Throws<DISClientException>(() => dms.RunRtProcessService(service, Vars()));
        }
    }
}
