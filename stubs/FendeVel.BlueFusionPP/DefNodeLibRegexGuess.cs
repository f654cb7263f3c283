// Stand-in for the native definition engine wrapper: DefNodeLibRegexGuess, a regex language guess node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexGuess : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public LanguageRegexLikelihood GetLikelihood() { return Read("Likelihood", LanguageRegexLikelihood.UnsetLanguageRegexLikelihood); }
        public void Set(string library, LanguageRegexLikelihood likelihood) { Keep("Library", library); Keep("Likelihood", likelihood); }
    }
}
