namespace FendeVel.Platform
{
    public partial class UnicodeInfo
    {
        /// <summary>The name of the character value, or null when it has none.</summary>
        public void GetUnicodeName(uint value, out string name)
        {
            name = DFExports.dfUDGetUnicodeName(value);
        }
    }
}
