// Stand-in for the native definition engine wrapper: CaseType, the output casing choices.
namespace FendeVel.BlueFusionPP
{
    public enum CaseType
    {
        None = 0,
        Upper,
        Lower,
        Proper,
        Custom
    }
}
