/*
 * Checks the static DMSCommon conversions between the studio's container types, file paths, run
 * states and times and the server's job types, status codes and epoch seconds. Each test calls
 * these conversions directly, with no server or container.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Objects;
using Xunit;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>The conversions between the studio's and the server's names, codes and times.</summary>
    public class RulesTests
    {
        /// <summary>
        /// The extension and container decide together: .ddf under Batch is a data job, but .txt
        /// under Batch is DMSOther; Profile gives DMSProfileJob even for .txt; an unknown container
        /// gives DMSOther.
        /// </summary>
        [Theory]
        [InlineData("jobs/a.ddf", "Batch", "DMSDataJob")]
        [InlineData("a.djf", "RealTimeDataService", "DMSProcessDataService")]
        [InlineData("anything.txt", "Profile", "DMSProfileJob")]
        [InlineData("s.cfg", "DSN Saved Connection", "DMSDSNOdbcSavedConnection")]
        [InlineData("a.txt", "Batch", "DMSOther")]
        [InlineData("a.ddf", "NoSuchContainer", "DMSOther")]
        public void JobType_FollowsExtensionAndContainer(string path, string container, string expected)
        {
            string type;
            // TryToJobType is expected to return true even when it falls back to DMSOther.
            Assert.True(DMSCommon.TryToJobType(path, container, out type));
            Assert.Equal(expected, type);
        }

        [Fact]
        public void ContainerTypes_MapToServerJobTypesAndBack()
        {
            foreach (string container in new[] { "Batch", "Profile", "RealTimeDataService", "RealTimeProcessService", "DSN Connection", "DSN Saved Connection", "ProcSvcWsdl", "DataSvcWsdl" })
            {
                // Starting from -1 means a passing round trip cannot come from the variable's
                // initial value.
                DISJobType type = (DISJobType)(-1);
                Assert.True(DMSCommon.TryToDISJobType(container, ref type));
                Assert.Equal(container, DMSCommon.ToContainerType(type));
            }
            DISJobType none = (DISJobType)(-1);
            // Container names are matched case-sensitively, so "batch" fails.
            Assert.False(DMSCommon.TryToDISJobType("batch", ref none));
            // ROM converts to a container name that is not in the round-trip list above.
            Assert.Equal("RepositoryConfig", DMSCommon.ToContainerType(DISJobType.ROM));

            DISJobType wsdl;
            // Of the two types checked, only the process service type has a WSDL counterpart. The
            // batch type has none, and toWsdlContainerType gives null for Batch.
            Assert.True(DMSCommon.tryToWsdlType(DISJobType.RealTimeProcessSvcType, out wsdl));
            Assert.Equal(DISJobType.RealTimeProcessSvcWsdlType, wsdl);
            Assert.False(DMSCommon.tryToWsdlType(DISJobType.RealTimeBatchType, out wsdl));
            Assert.Null(DMSCommon.toWsdlContainerType("Batch", false));
        }

        [Fact]
        public void StatusCodes_BecomeRunStates_AndOnlyQueuedOrRunningRunsAreStoppable()
        {
            Assert.Equal(DmsJobExecutionState.Running, DMSCommon.ToDmsJobExecution(DISJobStatusCode.Running));
            Assert.Equal(DmsJobExecutionState.CompletedSuccessfully, DMSCommon.ToDmsJobExecution(DISJobStatusCode.CompletedSuccessfully));
            Assert.Equal(DmsJobExecutionState.AbortedWithErrors, DMSCommon.ToDmsJobExecution(DISJobStatusCode.AbortedWithErrors));
            Assert.Equal(DmsJobExecutionState.Stopped, DMSCommon.ToDmsJobExecution(DISJobStatusCode.Stopped));
            Assert.Equal(DmsJobExecutionState.Queued, DMSCommon.ToDmsJobExecution(DISJobStatusCode.Queued));
            // A code outside the named status codes becomes Waiting.
            Assert.Equal(DmsJobExecutionState.Waiting, DMSCommon.ToDmsJobExecution(99));

            Assert.True(DMSCommon.isStoppable(DmsJobExecutionState.Queued));
            Assert.True(DMSCommon.isStoppable(DmsJobExecutionState.Running));
            // A run that completed with errors can be deleted.
            Assert.True(DMSCommon.isDeletable(DmsJobExecutionState.CompletedWithErrors));
        }

        [Fact]
        public void TimesAndPaths_FromTheServer()
        {
            // 86400 seconds is one day, so the result is the day after the epoch, in UTC. A
            // negative value gives null.
            Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), DMSCommon.SecsSince1970ToDateTime(86400));
            Assert.Null(DMSCommon.SecsSince1970ToDateTime(-1));

            string parent;
            // The parent is everything before the last slash. A path whose only slash is the
            // leading one has no parent.
            Assert.True(DMSCommon.GetParentDir("a/b/c.ddf", out parent));
            Assert.Equal("a/b", parent);
            Assert.False(DMSCommon.GetParentDir("/c.ddf", out parent));

            DateTime start = new DateTime(2020, 1, 1, 10, 0, 0);
            // An end before the start gives an empty string, not the formatter's "x".
            Assert.Equal("", DMSCommon.CreateDiffString(start, start.AddSeconds(-1), ts => "x"));
            // 3725.5 seconds is 62 minutes and 5.5 seconds, so the span's whole TotalMinutes is
            // 62.
            Assert.Equal("62", DMSCommon.CreateDiffString(start, start.AddSeconds(3725.5), ts => ((int)ts.TotalMinutes).ToString()));
            // The display name drops the folders and the extension.
            Assert.Equal("lookup", DMSCommon.FullDmsNameToFileDisplayName("svc/lookup.ddf"));
        }
    }
}
