/*
 * Identification portlet of a server entity, exposing its type, name and WSDL flags.
 */
using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityInformationPortletView
{
	public interface IDMSEntityIdentificationPortletPresenter : Common.Views.IEntitySummaryPortletPresenter, IPortletPresenter, INotifyPropertyChanged
	{
		bool HasJobWSDLVisible { get; }
		bool HasJobWSDL { get; }
		string Type { get; }
		string Name { get; }
	}
}
