// Stand-in for the native definition engine wrapper: GroupLibSchemeLanguage, a group of scheme language nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibSchemeLanguage : Group
    {
        public const uint MIN_WINDOW_SIZE = 1;
        public const uint MAX_WINDOW_SIZE = 5;
        public uint GetWindowSize() { return Read("Window", 3u); }
        public void SetWindowSize(uint size) { Keep("Window", size); }
        public bool GetUseBookendsFlag() { return Read("Bookends", false); }
        public void SetUseBookendsFlag(bool use) { Keep("Bookends", use); }
    }
}
