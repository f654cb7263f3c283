namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A server definition: where a server is and how to sign in to it.</summary>
    public interface IOMRServerDefinition
    {
        OMRServerDefinitionType Type { get; }
        string Name { get; }
        string Server { get; }
        int Port { get; }
        string Domain { get; }
        string Description { get; }
        OMRAuthenticationType AuthenticationType { get; }
    }
}
