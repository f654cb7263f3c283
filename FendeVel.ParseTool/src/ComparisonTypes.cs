namespace FendeVel.ParseTool
{
    /// <summary>
    /// How a filter condition compares a column with its value.
    /// </summary>
    public enum ComparisonTypes
    {
        Equals,
        NotEquals,
        BeginsWith,
        EndsWith,
        Contains,
        Like,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqualTo
    }
}
