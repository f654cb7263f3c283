/*
 * Factory contract that creates an IDisRtCommClient for a job name, with or without a field count.
 */
using FendeVel.Unity.DotNetDisCommClient;

namespace FendeVel.Unity.IntegrationServers.Services
{
	public interface IDmsRtCommClientFactory
	{
		IDisRtCommClient Create(string strJob, int iNumFields);
		IDisRtCommClient Create(string strJob);
	}
}
