namespace FendeVel.Unity.IntegrationServers.Views.IncorrectServerVersionView
{
	/// <summary>
	/// Shown in place of a server's details when its version is not supported.
	/// </summary>
	public interface IIncorrectServerVersionView
	{
	}
}
