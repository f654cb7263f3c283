// Stand-in for the exceptions of the data management server client library.
using System;

namespace FendeVel.Unity.DotNetDisCommClient
{
    /// <summary>A request the server refused or could not carry out.</summary>
    public class DISClientException : Exception
    {
        public DISClientException(string message) : this(message, 0, message) { }

        public DISClientException(string message, int errorCode, string detail) : base(message)
        {
            ErrorCode = errorCode;
            Detail = detail;
        }

        public int ErrorCode { get; private set; }

        public string Detail { get; private set; }
    }

    /// <summary>The server could not be reached.</summary>
    public class DISClientCommunicationException : DISClientException
    {
        public DISClientCommunicationException(string message) : base(message) { }
    }

    /// <summary>The server refused the request for the given credentials.</summary>
    public class DISClientSecurityException : DISClientException
    {
        public DISClientSecurityException(string message) : base(message) { }
    }
}
