// Stand-in for the native definition engine wrapper: Token, renaming and whether it may be removed.
namespace FendeVel.BlueFusionPP
{
    public partial class Token
    {
        /// <summary>Tokens of a data type shipped with the QKB stay.</summary>
        internal bool Fixed;

        public void SetName(string value) { name = value; }

        public bool GetCanBeRemoved() { return !Fixed; }
    }
}
