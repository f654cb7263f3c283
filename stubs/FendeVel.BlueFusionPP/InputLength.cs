// Stand-in for the native definition engine wrapper: InputLength, the parse input length class.
namespace FendeVel.BlueFusionPP
{
    public enum InputLength
    {
        Short = 0,
        Medium,
        Long,
        Unlimited
    }
}
