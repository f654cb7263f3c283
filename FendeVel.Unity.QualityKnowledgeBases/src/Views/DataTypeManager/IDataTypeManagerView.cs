/*
 * View contract taking a DataTypeMgrPM model, exposing two subviews and a focus call.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager {
	public interface IDataTypeManagerView {
		DataTypeMgrPM Model { set; }
		object DataTypeView { get; }
		object DataTokenView { get; }
		void FocusNameTextField();
	}
}
