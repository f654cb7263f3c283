/*
 * Read-only display contract for an auth entity: its name, type, owner and description, plus the
 * entity itself.
 */
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.AuthenticationServiceClientManager.PresentationModels
{
	public interface IAuthItemPM
	{
		string Description { get; }
		IAuthServerEntity Entity { get; }
		string Name { get; }
		string OwnerName { get; }
		string Type { get; }
	}
}
