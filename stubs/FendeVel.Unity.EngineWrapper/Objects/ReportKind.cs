// Stand-in for the profile engine wrapper's object namespace (FendeVel.Unity.EngineWrapper.Objects), which
// the part's connection-path classes import: the kinds of report the engine keeps.
namespace FendeVel.Unity.EngineWrapper.Objects
{
    public enum ReportKind
    {
        Profile
    }
}
