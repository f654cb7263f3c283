using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenConfigView
{
	/// <summary>
	/// Represents an item of the data in TokenConfig view 
	/// </summary>
	public class TokenConfigItemPM : AbstractEditRowItemPM, ICheckableItem
	{
		/// <summary>
		/// Both fields are set directly in the constructor so that building a row raises no change
		/// notification.
		/// </summary>
		private bool _isChecked;
		private string _token;

		#region CheckableItem

		/// <summary>
		/// Gets or Sets the is checked of the item
		/// </summary>
		public bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				// Setting the same value raises no notification, which keeps the view's sync
				// handlers from looping.
				if( _isChecked == value )
					return;

				_isChecked = value;
				this.FirePropertyChanged( "IsChecked" );
			}
		}
		#endregion CheckableItem

		/// <summary>
		/// Gets or Sets the token name
		/// </summary>
		public string Token
		{
			get
			{
				return _token;
			}
			set
			{
				if( _token == value )
					return;

				_token = value;
				this.FirePropertyChanged( "Token" );
			}
		}

		/// <summary>
		/// Create the instance of the GridItemPM
		/// </summary>
		/// <param name="token">The name of the token</param>
		/// <param name="isChecked">The value of the isChecked</param>
		public TokenConfigItemPM( string token, bool isChecked )
		{
			this._token = token;
			this._isChecked = isChecked;
		}
	}
}
