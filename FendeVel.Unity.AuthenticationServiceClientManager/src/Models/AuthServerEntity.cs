/*
 * Common data-contract base for the auth-server entity models. It holds the identity, type,
 * description and state that the user, group, principal, shared-login and domain subclasses share.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authServerEntity")]
	public class AuthServerEntity : IAuthServerEntity
	{
		private string _description;
		private int _state;
		private string _name;
		private string _type;
		private string _id;

		/// <summary>
		/// ReadOnly(true) marks each property read-only for components that honour
		/// ReadOnlyAttribute, such as property grids; code can still set the properties.
		/// </summary>
		[DataMember]
		[ReadOnly(true)]
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		[DataMember(Name = "State")]
		[ReadOnly(true)]
		public int State
		{
			get { return _state; }
			set { _state = value; }
		}
		[DataMember]
		[ReadOnly(true)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		[DataMember]
		[ReadOnly(true)]
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		[DataMember]
		[ReadOnly(true)]
		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Example: ID "7", Name "USERS" and everything else null or zero gives
		/// "ID=7|Name=USERS|Type=|Description=|State=0", because nulls print as empty.
		/// </summary>
		public override string ToString()
		{
			return String.Format("ID={0}|Name={1}|Type={2}|Description={3}|State={4}",
				ID, Name, Type, Description, State);
		}
	}
}
