namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenCombinationRulesView
{
	public partial class TokenCombinationRulesView : PropertyItemViewBase
	{
		/// <summary>
		/// Default constructor of the class
		/// </summary>
		/// <param name="pm">Pm of the view</param>
		public TokenCombinationRulesView( TokenCombinationRulesViewPM pm )
			: base( pm )
		{
			// The check boxes bind straight to Defined and Applied on the PM.
			InitializeComponent();
		}
	}
}
