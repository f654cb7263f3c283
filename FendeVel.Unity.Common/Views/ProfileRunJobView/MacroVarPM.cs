namespace FendeVel.Unity.Common.Views.ProfileRunJobView
{
    /// <summary>
    /// One editable row of Variables; Name and Value start as null.
    /// </summary>
    public class MacroVarPM : IMacroVarPM
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
