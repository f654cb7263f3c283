// Stand-in for the native definition engine wrapper: ResourceLimit, the parse resource limit.
namespace FendeVel.BlueFusionPP
{
    public enum ResourceLimit
    {
        Lowest = 0,
        Low,
        Medium,
        High,
        Highest,
        Unlimited
    }
}
