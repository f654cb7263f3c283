using System;

namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// A view's agent for a shared compound command (Refresh, Save, Zoom In, ...): registered with the compound
    /// command, it runs the view's action when the compound command runs while the view is active and the agent
    /// is enabled. Its text and icon come from the compound command.
    /// </summary>
    public class AgentCommand2 : VisualCommand
    {
        public AgentCommand2(Action execute)
            : this(execute, true)
        {
        }

        public AgentCommand2(Action execute, bool isEnabled)
            : base(execute)
        {
            IsEnabled = isEnabled;
        }
    }
}
