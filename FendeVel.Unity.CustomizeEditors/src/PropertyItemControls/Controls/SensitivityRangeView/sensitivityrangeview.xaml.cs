/*
 * Shows a sensitivity-range editor by handing its presentation model to the base view and then
 * building the controls declared in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.SensitivityRangeView
{
	public partial class SensitivityRangeView : PropertyItemViewBase
	{
		/// <summary>
		/// Create the SensitivityRangeView instance
		/// </summary>
		public SensitivityRangeView( SensitivityRangeViewPM pm )
			: base( pm )
		{
			// This runs after the base constructor has received pm, so the model is already passed
			// on when the markup controls are created.
			InitializeComponent();
		}
	}
}
