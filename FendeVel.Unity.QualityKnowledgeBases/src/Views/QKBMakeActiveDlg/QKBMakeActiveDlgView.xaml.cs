/*
 * Make-active dialog view whose write-only Model sets the DataContext, so the presenter that
 * assigns itself here becomes the source for the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBMakeActiveDlg
{
	/// <summary>
	/// Interaction logic for QKBMakeActiveDlgView.xaml
	/// </summary>
    public partial class QKBMakeActiveDlgView : UserControl, IQKBMakeActiveDlgView
	{
        public QKBMakeActiveDlgView()
		{
			InitializeComponent();
		}

		#region IQKBMakeActiveDlgView Members

		public object Model
		{
			set { DataContext = value; }
		}

		#endregion
	}
}
