using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Opens the federation server configuration.</summary>
    public class ConfigureDataHubEvent : CompositePresentationEvent<bool>
    {
    }
}
