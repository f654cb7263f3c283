/*
 * User entity tagged AUTH_SERVER_USER by its constructor, which adds a principal domain name and a
 * principal user ID.
 */
using System.Runtime.Serialization;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authServerUser")]
	public class AuthServerUser : AuthServerEntity, IAuthServerUser
	{
		/// <summary>
		/// DataContractSerializer does not run this constructor, so a deserialized user takes its
		/// Type from the data.
		/// </summary>
		public AuthServerUser()
		{
			Type = "AUTH_SERVER_USER";
		}

		public string PrincipalDomainName { get; set; }

		public string PrincipalUserID { get; set; }

		public override string ToString()
		{
			return string.Format("{0}|PrincipalDomainName={1}|PrincipalUserID={2}", base.ToString(),
				PrincipalDomainName, PrincipalUserID);
		}
	}
}
