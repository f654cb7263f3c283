/*
 * Domain entity that adds no members to the shared serializable entity base.
 */
using FendeVel.Unity.Common.Objects.AuthServer;
using System.Runtime.Serialization;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authServerDomain")]
	public class AuthServerDomain : AuthServerEntity, IAuthServerDomain
	{
	}
}
