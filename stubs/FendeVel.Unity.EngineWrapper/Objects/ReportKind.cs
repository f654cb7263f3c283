// Stand-in for the profile engine wrapper's object namespace (FendeVel.Unity.EngineWrapper.Objects), which
// the part's connection-path classes import; they use none of its types.
namespace FendeVel.Unity.EngineWrapper.Objects
{
}
