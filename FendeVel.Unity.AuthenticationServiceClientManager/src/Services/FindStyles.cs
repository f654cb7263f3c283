/*
 * Match modes for comparing a find string against item values.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Services
{
	public enum FindStyles
	{
		Contains,
		BeginsWith,
		MatchWholeWord
	}
}
