/*
 * Shared-login entity tagged AUTH_SERVER_SHARED_LOGIN by its constructor, which adds owner,
 * grouping key and per-user permission flags.
 */
using FendeVel.Unity.Common.Objects.AuthServer;
using System.Runtime.Serialization;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authServerSharedLogin")]
	public class AuthServerSharedLogin : AuthServerEntity, IAuthServerSharedLogin
	{
		public AuthServerSharedLogin()
		{
			Type = "AUTH_SERVER_SHARED_LOGIN";
		}

		/// <summary>
		/// None of these properties has DataMember, so DataContractSerializer transfers only the
		/// inherited base fields.
		/// </summary>
		public string OwnerID { get; set; }

		public string OwnerName { get; set; }

		public string GroupingKey { get; set; }

		public bool IsOwner { get; set; }

		public bool MayManage { get; set; }

		public bool MayConsume { get; set; }

		public bool HasUserContextFlags { get; set; }

		/// <summary>
		/// Output begins with the base fields and appends all seven extra values, with the booleans
		/// printed as True or False.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}|OwnerID={1}|OwnerName={2}|GroupingKey={3}|IsOwner={4}|MayManage={5}|MayConsume={6}|HasUserContextFlags={7}", base.ToString(),
				OwnerID, OwnerName, GroupingKey, IsOwner, MayManage, MayConsume, HasUserContextFlags);
		}
	}
}
