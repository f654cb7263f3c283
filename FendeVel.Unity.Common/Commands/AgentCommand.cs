using System;

namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// A view's agent for a shared compound command (New custom DSN, New ODBC connection, ...): registered with the
    /// compound command, it runs the view's action when the compound command runs while the agent is active.
    /// </summary>
    public class AgentCommand : VisualCommand
    {
        public AgentCommand(Action execute)
            : base(execute)
        {
        }
    }
}
