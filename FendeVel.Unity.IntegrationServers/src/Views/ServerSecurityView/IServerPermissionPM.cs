/*
 * Contract for the model of one command permission: settable permission info, its read-only
 * permission bit type and a settable access value.
 */
#region Using Directives

using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public interface IServerPermissionPM
	{
		FendeVel.Unity.Common.Services.ICommandPermBitInfo PermissionInfo
		{
			get;
			set;
		}
		DMSCmdPermBit Type
		{
			get;
		}
		DMSSecurityAccessValue Setting
		{
			get;
			set;
		}
	}
}
