/*
 * Principal entity tagged AUTH_SERVER_PRINCIPAL by its constructor, which adds owner and domain
 * details to the base fields.
 */
using FendeVel.Unity.Common.Objects.AuthServer;
using System.Runtime.Serialization;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authServerPrincipal")]
	public class AuthServerPrincipal : AuthServerEntity, IAuthServerPrincipal
	{
		public AuthServerPrincipal()
		{
			Type = "AUTH_SERVER_PRINCIPAL";
		}

		/// <summary>
		/// These four auto-properties lack DataMember, so only the inherited base members belong to
		/// the data contract.
		/// </summary>
		public string OwnerID { get; set; }
		public string OwnerName { get; set; }
		public string DomainName { get; set; }
		public string DomainCredentialsUserId { get; set; }

		public override string ToString()
		{
			return string.Format("{0}|OwnerID={1}|OwnerName={2}|DomainName={3}|DomainCredentialsUserId={4}",
				base.ToString(), OwnerID, OwnerName, DomainName, DomainCredentialsUserId);
		}
	}
}
