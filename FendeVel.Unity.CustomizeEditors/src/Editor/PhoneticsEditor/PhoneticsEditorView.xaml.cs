/*
 * Code-behind for the phonetics editor user control, which builds its XAML content and exposes the
 * region manager attached to it through the Prism RegionManager attached property.
 */
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsEditor
{
	/// <summary>
	/// Interaction logic for PhoneticsEditorView.xaml
	/// </summary>
	public partial class PhoneticsEditorView : System.Windows.Controls.UserControl,
											 IPhoneticsEditorView
	{
		public PhoneticsEditorView()
		{
			InitializeComponent();
		}

		#region Public Properties

		/// <summary>
		/// Both accessors go through the attached property on this control itself.
		/// </summary>
		public IRegionManager RegionManager
		{
			get { return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this); }
			set { Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value); }
		}

		#endregion
	}
}
