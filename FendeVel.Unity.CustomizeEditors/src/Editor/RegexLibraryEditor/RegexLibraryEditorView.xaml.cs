/*
 * Code-behind for the regex library editor user control, which builds its XAML content and exposes
 * the region manager attached to it through the Prism RegionManager attached property.
 */
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryEditor
{
	/// <summary>
	/// Interaction logic for RegexLibraryEditorView.xaml
	/// </summary>
	public partial class RegexLibraryEditorView : System.Windows.Controls.UserControl, 
												  IRegexLibraryEditorView
	{
		#region Ctor
		
		public RegexLibraryEditorView()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Both accessors go through the attached property on this control, so a region manager set
		/// here applies to this control's own regions.
		/// </summary>
		public IRegionManager RegionManager
		{
			get { return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this); }
			set { Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value); }
		}

		#endregion
	}
}
