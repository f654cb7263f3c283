using System.Windows.Forms;

namespace FendeVel.Controls
{
	/// <summary>
	/// <b>This control was built to handle a 'phantom' row problem in the DataGridView</b>
	/// <br/>
	/// DataGridViewEx : DataGridView
	///<br/>
	///•DataGridViewEx adds functionality to the DataGridView and is used almost exactly the same. 
	/// </summary>
	public class DataGridViewEx : DataGridView
	{

		/// <summary>
		/// Delete is not handled by the grid itself but raised as a KeyPress with the DEL
		/// character, so KeyPress handlers see it.
		/// </summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				this.OnKeyPress(new KeyPressEventArgs('\u007F'));
				return true;
			}
			else
			{
				return base.ProcessDataGridViewKey(e);
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Return is raised as a KeyPress with '\r' and marked handled, so the grid does not
			// move to the next row.
			if (keyData == Keys.Return)
			{
				this.OnKeyPress(new KeyPressEventArgs((char)Keys.Return));
				return true;
			}
			else
			{
				return base.ProcessDialogKey(keyData);
			}
		}
	}
}
