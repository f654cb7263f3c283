// Stand-in for the native definition engine wrapper: Priority, the likelihood of a grammar rule.
namespace FendeVel.BlueFusionPP
{
    public enum Priority
    {
        priorityVery_Low = 0,
        priorityLow,
        priorityMedium,
        priorityHigh,
        priorityVery_High
    }
}
