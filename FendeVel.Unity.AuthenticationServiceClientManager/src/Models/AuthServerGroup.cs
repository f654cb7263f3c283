/*
 * Group entity whose constructor tags Type as AUTH_SERVER_GROUP and which recognizes two built-in
 * groups by their names.
 */
using System.Runtime.Serialization;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authServerGroup")]
	public class AuthServerGroup : AuthServerEntity, IAuthServerGroup
	{
		/// <summary>
		/// The owner fields carry no DataMember attribute, so DataContractSerializer leaves them
		/// out of the contract.
		/// </summary>
		private string _ownerID;
		private string _ownerName;
		public AuthServerGroup()
		{
			Type = "AUTH_SERVER_GROUP";
		}

		public string OwnerID
		{
			get { return _ownerID; }
			set { _ownerID = value; }
		}

		public string OwnerName
		{
			get { return _ownerName; }
			set { _ownerName = value; }
		}

		public bool IsPublic
		{
			// Both checks compare Name exactly and case-sensitively, so "Public" does not count as
			// the PUBLIC group.
			get { return Name == "PUBLIC"; }
		}

		public bool IsUsers
		{
			get { return Name == "USERS"; }
		}

		public override string ToString()
		{
			return string.Format("{0}|OwnerID={1}|OwnerName={2}|IsPublic={3}|IsUsers={4}", base.ToString(),
				OwnerID, OwnerName, IsPublic, IsUsers);
		}
	}
}
