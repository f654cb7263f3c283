// Stand-in for the native data access layer's error (FendeVel.Unity.DataAccess.DFDataAccessException).
using System;

namespace FendeVel.Unity.DataAccess
{
    public class DFDataAccessException : Exception
    {
        private readonly DFErrorTypes errorType;

        public DFDataAccessException(string message) : this(message, DFErrorTypes.Unknown) { }

        public DFDataAccessException(string message, DFErrorTypes errorType) : base(message)
        {
            this.errorType = errorType;
        }

        public DFErrorTypes ErrorType { get { return errorType; } }

        /// <summary>SQLSTATE class 28 (invalid authorization), and drivers that report a refused password
        /// as a failed connection (08001), count as AUTHENTICATION; other failed connections (08, IM) as
        /// Unknown; the rest as DatabaseException.</summary>
        internal static DFDataAccessException FromSqlState(string state, string message)
        {
            DFErrorTypes type = DFErrorTypes.DatabaseException;
            string lower = (message ?? "").ToLowerInvariant();
            if ((state ?? "").StartsWith("28") || lower.Contains("authentication failed") || lower.Contains("password"))
                type = DFErrorTypes.AUTHENTICATION;
            else if ((state ?? "").StartsWith("08") || (state ?? "").StartsWith("IM"))
                type = DFErrorTypes.Unknown;
            return new DFDataAccessException(string.Format("[{0}] {1}", state, message), type);
        }

        internal static DFDataAccessException From(System.Data.Odbc.OdbcException e)
        {
            if (e.Errors.Count == 0)
                return new DFDataAccessException(e.Message);
            return FromSqlState(e.Errors[0].SQLState, e.Errors[0].Message);
        }
    }
}
