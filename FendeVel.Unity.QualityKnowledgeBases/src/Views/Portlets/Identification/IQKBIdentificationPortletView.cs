/*
 * View contract taking write-only model and commands objects.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.Portlets.Identification {
	public interface IQKBIdentificationPortletView {
		object Model { set; }
		object Commands { set; }
	}
}
