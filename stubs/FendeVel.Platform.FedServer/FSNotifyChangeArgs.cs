// Stand-in for the federation server client: outcome of an admin operation.
using System;

namespace FendeVel.Platform.FedServer
{
    public class FSNotifyChangeArgs : EventArgs
    {
        public FSNotifyChangeArgs(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; private set; }
        public string Message { get; private set; }
    }
}
