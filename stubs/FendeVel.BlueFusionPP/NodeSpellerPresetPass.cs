// Stand-in for the native definition engine wrapper: NodeSpellerPresetPass, the edit operations and costs of one speller pass.
namespace FendeVel.BlueFusionPP
{
    public partial class NodeSpellerPresetPass
    {
        public bool doPhonetics = true, doInsertion = true, doDeletion = true, doReplacement = true, doTransposition = true, doWhitespaceInsertion, doWhitespaceInsertionCompound;
        public double identityCost, identityPhonCost = 0.2, identitySpellCost = 0.5, insertCost = 1, deleteCost = 1, replaceCost = 1, transposeCost = 1,
            whitespaceCost = 1, whitespaceCompoundCost = 1, firstUpperCost = 0.1, lowerCost = 0.1, threshold = 1.5;
        public uint maxStates = 5000;

        internal NodeSpellerPresetPass Copy() { return (NodeSpellerPresetPass)MemberwiseClone(); }
    }
}
