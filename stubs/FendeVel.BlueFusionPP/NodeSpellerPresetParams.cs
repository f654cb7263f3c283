// Stand-in for the native definition engine wrapper: NodeSpellerPresetParams, the settings of one speller preset.
namespace FendeVel.BlueFusionPP
{
    public partial class NodeSpellerPresetParams
    {
        public uint maxSuggWord = 3;
        public uint maxSuggTotal = 5;
        public uint minWordLength = 3;
        public double minScore = 50;
        public double unknownScore = 50;
        public double freqWeight = 50;
        public bool correctNumWords;
        public NodeSpellerPresetPass[] passes = { new NodeSpellerPresetPass(), new NodeSpellerPresetPass(), new NodeSpellerPresetPass() };
        internal NodeSpellerPresetParams Copy() { var c = (NodeSpellerPresetParams)MemberwiseClone(); c.passes = new NodeSpellerPresetPass[passes.Length]; for (int i = 0; i < passes.Length; i++) c.passes[i] = passes[i].Copy(); return c; }
        /// <summary>The settings of a preset: the stricter the preset, the fewer suggestions and the higher the score needed.</summary>
        internal static NodeSpellerPresetParams ForPreset(SpellerPreset preset) { int level = preset == SpellerPreset.SPELLER_PRESET_CUSTOM ? (int)SpellerPreset.Moderate : (int)preset; var p = new NodeSpellerPresetParams(); p.maxSuggWord = (uint)(1 + level); p.maxSuggTotal = (uint)(2 + 2 * level); p.minScore = 90 - 10 * level; p.unknownScore = 90 - 10 * level; return p; }
    }
}
