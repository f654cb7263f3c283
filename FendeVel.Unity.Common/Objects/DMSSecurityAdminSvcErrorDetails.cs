namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Why a security administration call on a server failed.
    /// </summary>
    public class DMSSecurityAdminSvcErrorDetails
    {
        public string Message { get; set; }
    }
}
