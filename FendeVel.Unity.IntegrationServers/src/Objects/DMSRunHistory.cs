/*
 * Holds one job run's record for display: its start and end times, identifiers, owner, execution
 * state, and the status text and icon derived from that state. It raises PropertyChanged for each
 * change so bound views refresh. Setters cascade: EndTime recomputes the RunTime and
 * LastRunElapsedTime strings from StartTime, JobId and SvcID rebuild ID, and Type derives
 * DisplayType. RunState sets the icon, the animation flag and the server status, and these
 * together with HasState decide DisplayStatus. The UTC setters keep the local-time properties in
 * step, an assigned Entity gets a back reference to this record, and Dispose deletes the temporary
 * state file named from ServerName and JobId.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.IntegrationServers.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSRunHistory
        : IDMSRunHistory, IEntity, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Resolves status icon paths to URIs whenever RunState changes to a state that has an
        /// icon.
        /// </summary>
        private IIconService _iconSvc;
        /// <summary>
        /// Used by StateFileName to turn the server and job names into a valid file name.
        /// </summary>
        private IFileService _fileSvc;

        /// <summary>
        /// The local-time fields are what the duration strings are computed from; the UTC fields
        /// below are only stored and announced.
        /// </summary>
        private DateTime? _localStartTime = null;
        private DateTime? _utcStartTime = null;
        private DateTime? _localEndTime = null;
        private DateTime? _utcEndTime = null;
        private string _type = null;
        private string _displayType = null;
        private string _name = null;
        private string _path = null;
        private string _requestId = null;
        private string _jobId = null;
        private string _owner = null;
        /// <summary>
        /// Starts at the enum's default value until the first RunState assignment.
        /// </summary>
        private DmsJobExecutionState _runState;
        private string _status = null;
        private string _displayStatus = null;
        private string _id = null;
        private string _svcId = null;
        private string _runTime = null;
        private string _lastRunElapsedTime = null;
        /// <summary>
        /// Written only through the RunState setter, as is _statusIcon.
        /// </summary>
        private bool _animatedIconVisibility;
        private Uri _statusIcon;

        private bool _hasState;

        //added to mark DMSRunHistory objects with their server
        private string _serverName;

        /// <summary>
        /// This is type property is used for entity type such as Job, Profile, etc. Use this for user display
        /// </summary>
        private string _objectType = null;

        //added for entity.
        private IDMSJobEntity _entity = null;

        /// <summary>
        /// Both services are kept for later: the icon service is called on RunState changes and the
        /// file service each time StateFileName is read.
        /// </summary>
        public DMSRunHistory(IIconService iconService, IFileService fileSvc)
        {
            _iconSvc = iconService;
            _fileSvc = fileSvc;
            StatusFromServer = null; //default status.
        }

        /// <summary>
        /// Local start time, which the EndTime setter reads to compute durations; assign it before
        /// EndTime, because changing it afterwards does not recompute RunTime or
        /// LastRunElapsedTime.
        /// </summary>
        public DateTime? StartTime
        {
            get
            {
                return _localStartTime;
            }
            set
            {
                if (_localStartTime == value)
                    return;

                _localStartTime = value;
                FirePropertyChanged(DMSRunHistoryProperties.START_TIME_PROPERTY);
            }
        }

        /// <summary>
        /// Raw UTC start time; setting it directly leaves StartTime unchanged, so use
        /// SetStartTimeUtc to keep both in step.
        /// </summary>
        public DateTime? StartTimeUtc
        {
            get
            {
                return this._utcStartTime;
            }
            set
            {
                if (this._utcStartTime == value)
                    return;  // Nothing to do

                this._utcStartTime = value;
                this.FirePropertyChanged("StartTimeUtc");
            }
        }

        /// <summary>
        /// Sets the UTC value and derives StartTime with ToLocalTime, or clears StartTime on null;
        /// for example 12:00 UTC on a machine at UTC+2 gives a StartTime of 14:00.
        /// </summary>
        public void SetStartTimeUtc(DateTime? utcStartTime)
        {
            this.StartTimeUtc = utcStartTime;

            if (utcStartTime.HasValue)
                this.StartTime = utcStartTime.Value.ToLocalTime();
            else
                this.StartTime = null;
        }

        /// <summary>
        /// Local end time. Each real change fires its notice and then rebuilds RunTime and
        /// LastRunElapsedTime from the current StartTime and this value, using
        /// DMSCommon.CreateDiffString with two different formats. An unchanged value returns early
        /// and recomputes nothing.
        /// </summary>
        public DateTime? EndTime
        {
            get
            {
                return _localEndTime;
            }
            set
            {
                if (_localEndTime == value)
                    return;

                _localEndTime = value;
                FirePropertyChanged(DMSRunHistoryProperties.END_TIME_PROPERTY);

                RunTime =
                    DMSCommon.CreateDiffString(
                        this.StartTime,
                        this.EndTime,
                        DMSCommon.ToRunTimeFormat);
                LastRunElapsedTime =
                    DMSCommon.CreateDiffString(
                        this.StartTime,
                        this.EndTime,
                        DMSCommon.ToLastRunElapsedTimeFormat);
            }
        }

        /// <summary>
        /// Raw UTC end time; setting it directly does not touch EndTime or the duration strings.
        /// </summary>
        public DateTime? EndTimeUtc
        {
            get
            {
                return this._utcEndTime;
            }
            set
            {
                if (this._utcEndTime == value)
                    return;  // Nothing to do

                this._utcEndTime = value;
                this.FirePropertyChanged("EndTimeUtc");
            }
        }

        /// <summary>
        /// Mirrors SetStartTimeUtc; because it sets EndTime, call it after the start time is in
        /// place so the derived durations use the right start.
        /// </summary>
        public void SetEndTimeUtc(DateTime? utcEndTime)
        {
            this.EndTimeUtc = utcEndTime;

            if (utcEndTime.HasValue)
                this.EndTime = utcEndTime.Value.ToLocalTime();
            else
                this.EndTime = null;
        }

        /// <summary>
        /// A new type also sets DisplayType. The collection types are checked first, then the DMS
        /// object types, and anything else falls back to the general ObjectTypes conversion, so the
        /// first matching table wins when a value fits more than one.
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type == value)
                    return;

                _type = value;

                if (CollectionObjectTypes.IsCollectionObjectType(value))
                {
                    DisplayType = CollectionObjectTypes.ConvertToVisualType(value);
                }
                else if (DMSObjectTypes.IsDMSObjectType(value))
                {
                    DisplayType = DMSObjectTypes.ConvertToVisualType(value);
                }
                else
                {
                    DisplayType = ObjectTypes.ConvertToVisualType(value);
                }

                FirePropertyChanged("Type");
            }
        }

        /// <summary>
        /// Public setter, but the next real change of Type replaces whatever was assigned here.
        /// </summary>
        public string DisplayType
        {
            get
            {
                return _displayType;
            }
            set
            {
                if (_displayType == value)
                    return;

                _displayType = value;
                FirePropertyChanged("DisplayType");
            }
        }

        /// <summary>
        /// Plain auto-property: no change notice is raised for it.
        /// </summary>
        public string ContainerType { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == value)
                    return;

                _name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                if (_path == value)
                    return;

                _path = value;
                FirePropertyChanged("Path");
            }
        }

        public string RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                if (_requestId == value)
                    return;

                _requestId = value;
                FirePropertyChanged(DMSRunHistoryProperties.REQUEST_ID_PROPERTY);
            }
        }

        /// <summary>
        /// Changing the job id also rebuilds ID as SvcID, a colon, then JobId. With SvcID "7" and
        /// JobId "42", ID becomes "7:42"; a null part concatenates as empty, so it reads ":42"
        /// before SvcID is set.
        /// </summary>
        public string JobId
        {
            get
            {
                return _jobId;
            }
            set
            {
                if (_jobId == value)
                    return;

                _jobId = value;
                FirePropertyChanged("JobId");

                ID = SvcID + ":" + JobId;
            }
        }

        public string Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                if (_owner == value)
                    return;

                _owner = value;
                FirePropertyChanged("Owner");
            }
        }

        /// <summary>
        /// Translates the execution state into StatusIcon, AnimatedIconVisibility and
        /// StatusFromServer. Completed-with-errors, aborted-with-errors, success, queued, running
        /// and stopped each get their own icon and resource text. Only Running turns the animation
        /// on, and any other state clears both the icon and the status.
        /// </summary>
        public DmsJobExecutionState RunState
        {
            get
            {
                return _runState;
            }
            set
            {
                if (_runState == value)
                    return;
                
                // The field is stored before StatusFromServer is assigned, so the UpdateStatusMsg
                // call inside that setter already sees the new state.
                _runState = value;

                if (RunState == DmsJobExecutionState.CompletedWithErrors ||
                    RunState == DmsJobExecutionState.AbortedWithErrors)
                {
                    AnimatedIconVisibility = false;

                    if (RunState == DmsJobExecutionState.CompletedWithErrors)
                    {                        
                        StatusFromServer = Resources.RunServiceStateCompletedWithErrors;
                        StatusIcon = _iconSvc.GetIconUri("Status/StatusError14.png");
                    }
                    else
                    {
                        StatusFromServer = Resources.RunServiceStateAbortedWithErrors;
                        StatusIcon = _iconSvc.GetIconUri("Status/StatusAbort14.png");
                    }                    
                }
                else if (RunState == DmsJobExecutionState.CompletedSuccessfully)
                {
                    AnimatedIconVisibility = false;
                    StatusIcon = _iconSvc.GetIconUri("Status/StatusSuccess14.png");
                    StatusFromServer = Resources.RunServiceStateCompletedSuccessfully;
                }
                else if (RunState == DmsJobExecutionState.Queued)
                {
                    AnimatedIconVisibility = false;
                    StatusIcon = _iconSvc.GetIconUri("Status/StatusQueued14.png");
                    StatusFromServer = Resources.RunServiceStateQueued;
                }
                else if (RunState == DmsJobExecutionState.Running)
                {
                    AnimatedIconVisibility = true;
                    StatusIcon = _iconSvc.GetIconUri("Status/StatusProgress16.gif");
                    StatusFromServer = Resources.RunServiceStateRunning;
                }
                else if (RunState == DmsJobExecutionState.Stopped)
                {
                    AnimatedIconVisibility = false;
                    StatusIcon = _iconSvc.GetIconUri("Status/StatusStop14.png");
                    StatusFromServer = Resources.RunServiceStateStopped;
                }
                else
                {
                    AnimatedIconVisibility = false;
                    StatusIcon = null;
                    StatusFromServer = null;
                }

                // Called again because the StatusFromServer setter returns early when the text is
                // unchanged, which would otherwise leave DisplayStatus built for the previous
                // state.
                UpdateStatusMsg();

                FirePropertyChanged(DMSRunHistoryProperties.RUN_STATE_PROPERTY);
            }
        }

        /// <summary>
        /// Builds DisplayStatus. When a status exists, the run is not Running and HasState is true,
        /// the status is inserted into the DMSRunHistoryStatusAvailableText format; otherwise
        /// DisplayStatus is the status itself, null included. The RunState, StatusFromServer and
        /// HasState setters all call it, so any of the three can change the text.
        /// </summary>
        void UpdateStatusMsg()
        {
            if (null != StatusFromServer  && !IsRunning(RunState) && HasState)
            {
                DisplayStatus =
                    string.Format(
                        FendeVel.Unity.IntegrationServers.Properties.Resources.DMSRunHistoryStatusAvailableText,
                        StatusFromServer);
            }
            else
            {
                DisplayStatus = StatusFromServer;
            }
        }

        private bool IsRunning(DmsJobExecutionState state)
        {
            return RunState == DmsJobExecutionState.Running;
        }

        /// <summary>
        /// True only when RunState is Running; Queued does not count as running here.
        /// </summary>
        public bool IsRunning()
        {
            return IsRunning(RunState);
        }

        /// <summary>
        /// The private setter leaves RunState as the only place that picks the status text, always
        /// from the resource strings.
        /// </summary>
        public string StatusFromServer
        {
            get
            {
                return _status;
            }
            private set
            {
                if (_status == value)
                    return;

                _status = value;
                UpdateStatusMsg();
                FirePropertyChanged(DMSRunHistoryProperties.STATUS_FROM_SERVER_PROPERTY);
            }
        }

        /// <summary>
        /// Public setter, but UpdateStatusMsg overwrites the value whenever RunState,
        /// StatusFromServer or HasState changes.
        /// </summary>
        public string DisplayStatus
        {
            get
            {
                return _displayStatus;
            }
            set
            {
                if (_displayStatus == value)
                    return;

                _displayStatus = value;
                FirePropertyChanged("DisplayStatus");
            }
        }

        /// <summary>
        /// Normally derived by the JobId and SvcID setters; a direct assignment lasts only until
        /// either of those changes.
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id == value)
                    return;

                _id = value;
                FirePropertyChanged("ID");
            }
        }

        public string SvcID
        {
            get
            {
                return _svcId;
            }
            set
            {
                if (_svcId == value)
                    return;

                _svcId = value;
                FirePropertyChanged("SvcID");

                // Same ID rebuild as in the JobId setter, so the two can be assigned in either
                // order.
                ID = SvcID + ":" + JobId;
            }
        }

        /// <summary>
        /// Filled by the EndTime setter; a direct assignment is replaced on the next EndTime
        /// change, and the same holds for LastRunElapsedTime.
        /// </summary>
        public string RunTime
        {
            get
            {
                return _runTime;
            }
            set
            {
                if (_runTime == value)
                    return;

                _runTime = value;
                FirePropertyChanged(DMSRunHistoryProperties.RUN_TIME_PROPERTY);
            }
        }

        public string LastRunElapsedTime
        {
            get
            {
                return _lastRunElapsedTime;
            }
            set
            {
                if (_lastRunElapsedTime == value)
                    return;

                _lastRunElapsedTime = value;
                FirePropertyChanged("LastRunElapsedTime");
            }
        }

        /// <summary>
        /// True only while RunState is Running.
        /// </summary>
        public virtual bool AnimatedIconVisibility
        {
            get
            {
                return _animatedIconVisibility;
            }
            private set
            {
                if (_animatedIconVisibility == value)
                    return;

                _animatedIconVisibility = value;
                FirePropertyChanged(DMSRunHistoryProperties.ANIMATED_ICON_PROPERTY);
            }
        }

        public virtual System.Uri StatusIcon
        {
            get
            {
                return _statusIcon;
            }
            private set
            {
                if (_statusIcon == value)
                    return;

                _statusIcon = value;
                FirePropertyChanged(DMSRunHistoryProperties.STATUS_ICON_PROPERTY);
            }
        }

        /// <summary>
        /// Changing it re-runs UpdateStatusMsg, so DisplayStatus switches between the formatted
        /// text and the plain status text.
        /// </summary>
        public bool HasState
        {
            get { return _hasState; }
            set
            {
                if (_hasState == value)
                    return;

                _hasState = value;
                UpdateStatusMsg();
                FirePropertyChanged("HasState");
            }
        }

        /// <summary>
        /// Pipe-separated dump of the main fields for diagnostics; null values print as empty.
        /// </summary>
        public override string ToString()
        {
            return 
                string.Format(
                    "StartTime={0}" +
                    "|EndTime={1}" +
                    "|RunTime={2}" +
                    "|Type={3}" +
                    "|ContainerType={4}" +
                    "|Name={5}" +
                    "|Path={6}" +
                    "|JobId={7}" +
                    "|RequestId={8}" +
                    "|Owner={9}" +
                    "|RunState={10}" +
                    "|StatusFromServer={11}" +
                    "|ID={12}" +
                    "|HasState={13}",
                    StartTime,
                    EndTime,
                    RunTime,
                    Type,
                    ContainerType,
                    Name,
                    Path,
                    JobId,
                    RequestId,
                    Owner,
                    RunState,
                    StatusFromServer,
                    ID,
                    HasState);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Also part of StateFileName, so changing it after the state file is written makes Dispose
        /// look for a different file.
        /// </summary>
        public string ServerName
        {
            get
            {
                return _serverName;
            }
            set                
            {
                if (_serverName == value)
                    return;

                _serverName = value;
                FirePropertyChanged("ServerName");
            }
        }

        public string ObjectType
        {
            get
            {
                return _objectType;
            }
            set
            {
                if (_objectType == value)
                    return;

                _objectType = value;
                FirePropertyChanged("ObjectType");
            }
        }

        /// <summary>
        /// Built on each read as the temp folder plus ServerName, JobId and ".wfs", passed through
        /// GetValidFileName; for ServerName "srv" and JobId "42" the name before cleaning is
        /// "srv42.wfs".
        /// </summary>
        public string StateFileName
        {
            get
            {
                return System.IO.Path.GetTempPath() + _fileSvc.GetValidFileName(ServerName + JobId + ".wfs");
            }
        }

        /// <summary>
        /// Deletes the state file and swallows any exception from the delete, so Dispose itself
        /// does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                System.IO.File.Delete(StateFileName);
            }
            catch { }
        }

        /// <summary>
        /// Keeps a two-way link. Assigning a new entity clears the previous entity's DMSRunHistory
        /// back reference and points the new one at this record; assigning null just detaches the
        /// old one.
        /// </summary>
        public IDMSJobEntity Entity
        {
            get
            {
                return _entity;
            }

            set
            {
                if (_entity == value)
                    return;

                if (_entity!=null)
                {
                    //remove the reference to DMSCompoundJob.
                    _entity.DMSRunHistory = null;
                }
                _entity = value;
                if (_entity!=null)
                    _entity.DMSRunHistory = this;
            }
        }
    }
}
