namespace FendeVel.Unity.Common.Objects
{
    /// <summary>How a client signs in to a server a definition names.</summary>
    public enum OMRAuthenticationType
    {
        UserNamePassword,
        ExternalCredentials
    }
}
