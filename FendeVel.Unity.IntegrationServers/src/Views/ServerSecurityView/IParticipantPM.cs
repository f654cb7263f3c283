/*
 * Contract for the model of one security participant: a settable account descriptor, its read-only
 * account type and an IsNew flag.
 */
#region Using Directives

using System;

using FendeVel.Unity.Common.Objects;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public interface IParticipantPM
	{
		IDMSSecurityAccountDescriptor Participant
		{
			get;
			set;
		}
		DMSSecurityAccountType Type
		{
			get;
		}
		bool IsNew
		{
			get;
			set;
		}
	}
}
