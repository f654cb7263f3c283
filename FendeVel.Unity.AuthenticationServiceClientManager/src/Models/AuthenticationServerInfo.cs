/*
 * Connection details for an authentication server, marked both [Serializable] and as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Models
{
	[Serializable]
	[DataContract(Name = EntityBase.DataContractModelPrefix + "authenticationServerInfo")]
	public class AuthenticationServerInfo : IAuthenticationServerInfo
	{
		/// <summary>
		/// Order fixes the serialized sequence as Domain, Host, Port, Protocol, ProxyURL,
		/// ServerName.
		/// </summary>
		[DataMember(Order = 1)]
		public string Domain { get; set; }

		[DataMember(Order = 2)]
		public string Host { get; set; }

		[DataMember(Order = 3)]
		public string Port { get; set; }

		[DataMember(Order = 4)]
		public string Protocol { get; set; }

		[DataMember(Order = 5)]
		public string ProxyURL { get; set; }

		/// <summary>
		/// ServerName is written under the member name "Server Name" instead of its property name.
		/// </summary>
		[DataMember(Name = "Server Name", Order = 6)]
		public string ServerName { get; set; }

		public override string ToString()
		{
			return String.Format("Domain={0}|ServerName={1}|Port={2}|Protocol={3}|ProxyURL={4}|Host={5}",
				Domain, ServerName, Port, Protocol, ProxyURL, Host);
		}

	}
}
