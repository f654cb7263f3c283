// Stand-in for the native definition engine wrapper: DefNodeSpeller, the speller node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeSpeller : DefNode
    {
        public bool CaseInsensitive() { return Read("CaseInsensitive", true); }
        public bool DisablePhonetics() { return Read("DisablePhonetics", false); }
        public string LibraryPhoneticModel() { return Read("Phonetics", string.Empty); }
        public string LibraryKnownList() { return Read("Library", string.Empty); }
        public SpellerPreset SelectedPreset() { return Read("Preset", SpellerPreset.Moderate); }
        public void Sensitivity(ref int min, ref int max) { min = Read("MinSensitivity", min); max = Read("MaxSensitivity", max); }
        public bool PresetIsDefined(SpellerPreset preset) { return values.ContainsKey("Preset:" + preset) || preset != SpellerPreset.SPELLER_PRESET_CUSTOM; }
        public void GetPresetValues(SpellerPreset preset, ref NodeSpellerPresetParams param) { var p = Read<NodeSpellerPresetParams>("Preset:" + preset); param = p != null ? p.Copy() : NodeSpellerPresetParams.ForPreset(preset); }
        public void SetPresetValues(SpellerPreset preset, NodeSpellerPresetParams param) { Keep("Preset:" + preset, param.Copy()); }
        public void Set(string phonetics, string known, SpellerPreset preset, int min, int max, bool disablePhonetics, bool caseInsensitive) { Keep("Phonetics", phonetics); Keep("Library", known); Keep("Preset", preset); Keep("MinSensitivity", min); Keep("MaxSensitivity", max); Keep("CaseInsensitive", caseInsensitive); Keep("DisablePhonetics", disablePhonetics); }
        public override bool CanTakeLibrary() { return true; }
    }
}
