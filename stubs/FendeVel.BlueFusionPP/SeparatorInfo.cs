// Stand-in for the native definition engine wrapper: SeparatorInfo, a token separator setting.
namespace FendeVel.BlueFusionPP
{
    public partial class SeparatorInfo
    {
        public SeparatorInfo(bool used, string separator) { UseSeparator = used; Separator = separator; }
        public bool UseSeparator { get; private set; }
        public string Separator { get; private set; }
    }
}
