/*
 * Names of the run history properties that change notifications use. Each value must equal the
 * property name exactly, or bindings miss the change.
 */
namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>Names of the run history properties that raise change notifications.</summary>
    public static class DMSRunHistoryProperties
    {
        public const string START_TIME_PROPERTY = "StartTime";
        public const string END_TIME_PROPERTY = "EndTime";
        public const string REQUEST_ID_PROPERTY = "RequestId";
        public const string RUN_STATE_PROPERTY = "RunState";
        public const string RUN_TIME_PROPERTY = "RunTime";
        public const string STATUS_FROM_SERVER_PROPERTY = "StatusFromServer";
        public const string STATUS_ICON_PROPERTY = "StatusIcon";
        /// <summary>
        /// The value is "AnimatedIconVisibility", not a name built from the constant's own wording.
        /// </summary>
        public const string ANIMATED_ICON_PROPERTY = "AnimatedIconVisibility";
    }
}
