using System;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Credentials were set on a server connection; no user name means unsecured credentials.
    /// </summary>
    public class DMSCredentialsEventArgs : EventArgs
    {
        public DMSCredentialsEventArgs()
        {
        }

        public DMSCredentialsEventArgs(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; private set; }
    }
}
