using System;

namespace FendeVel.Unity.Common
{
    /// <summary>Debugging aids are on when the environment variable FENDEVEL_DEBUG_DATA is "1" or "true".</summary>
    public class DebugData : IDebugData
    {
        public bool IsEnabled
        {
            get
            {
                var value = Environment.GetEnvironmentVariable("FENDEVEL_DEBUG_DATA");
                return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
