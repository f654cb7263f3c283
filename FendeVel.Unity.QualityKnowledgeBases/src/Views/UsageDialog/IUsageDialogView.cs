/*
 * View contract for the usage dialog that only accepts a model object.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog {
	public interface IUsageDialogView : IVisualView {
		object Model { set; }
	}
}
