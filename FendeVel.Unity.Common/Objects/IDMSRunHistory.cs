/*
 * Describes one run of a job: its start and end times in local and UTC form, what ran and where,
 * its owner, state and display status, and the job entity behind it. Implementations announce
 * property changes and are disposable, so whoever creates one should dispose it when done.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSRunHistory : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Nullable, so a run without a recorded start or end can leave these empty.
        /// </summary>
        DateTime? StartTime { get; set; }
        DateTime? StartTimeUtc { get; set; }
        void SetStartTimeUtc(DateTime? utcStartTime);
        DateTime? EndTime { get; set; }
        DateTime? EndTimeUtc { get; set; }
        void SetEndTimeUtc(DateTime? utcEndTime);
        string Type { get; set; }
        string DisplayType { get; set; }
        string ContainerType { get; set; }
        string Name { get; set; }
        string Path { get; set; }
        string RequestId { get; set; }
        string JobId { get; set; }
        string Owner { get; set; }
        DmsJobExecutionState RunState { get; set; }
        bool IsRunning();
        string StatusFromServer { get; }
        string DisplayStatus { get; set; }
        string ID { get; set; }
        string SvcID { get; set; }
        string RunTime { get; set; }
        string LastRunElapsedTime { get; set; }
        bool AnimatedIconVisibility { get; }
        System.Uri StatusIcon { get; }
        bool HasState { get; set; }
        string ServerName { get; set; }
        string ObjectType { get; set; }
        string StateFileName { get; }
        IDMSJobEntity Entity { get; set; }
    }
}
