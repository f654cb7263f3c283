namespace FendeVel.Unity.Common.Views.ProfileRunJobView
{
    /// <summary>A macro variable given to a profile job run.</summary>
    public interface IMacroVarPM
    {
        string Name { get; set; }
        string Value { get; set; }
    }
}
