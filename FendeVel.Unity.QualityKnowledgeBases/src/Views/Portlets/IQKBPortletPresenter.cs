/*
 * Portlet presenter that raises property change notifications and is handed a QKB entity through a
 * write-only property.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using System.ComponentModel;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.Portlets {

	public interface IQKBPortletPresenter : IPortletPresenter, INotifyPropertyChanged {

		IEntity QKBEntity { set; }
	}

}
