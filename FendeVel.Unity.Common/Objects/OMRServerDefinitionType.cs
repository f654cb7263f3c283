namespace FendeVel.Unity.Common.Objects
{
    /// <summary>Kinds of server definitions kept in the metadata server.</summary>
    public enum OMRServerDefinitionType
    {
        FederationServer,
        DISCommServer
    }
}
