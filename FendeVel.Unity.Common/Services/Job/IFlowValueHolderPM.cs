namespace FendeVel.Unity.Common.Services.Job
{
    /// <summary>A value a job run is given: whether it is set, and whether it is kept encrypted.</summary>
    public interface IFlowValueHolderPM
    {
        bool HasRunTimeValue { get; }
        bool IsEncrypted { get; set; }
    }
}
