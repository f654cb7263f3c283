/*
 * Code-behind for the grammar user control; it routes an assigned model to the tree element.
 */
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Editor.GrammarView
{
	/// <summary>
	/// Interaction logic for GrammarView.xaml
	/// </summary>
	public partial class GrammarView : System.Windows.Controls.UserControl,
									   IGrammarView
	{
		#region Ctor

		public GrammarView()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Write-only; only bindings under the tree see the model, while other elements keep the
		/// control's data context.
		/// </summary>
		public object Model
		{
			set { tree.DataContext = value; }
		}
	}
}
