using System;

using System.ComponentModel;
using System.Windows.Forms;

namespace FendeVel.Controls
{
/// <summary>
/// Summary description for MaskedTextBox.	
/// </summary>
	public class MaskedTextBox : TextBox
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_PASTE = 0x0302;

		private bool m_bAllowInteriorSpaces = true;
		private bool m_bAllowLeadingSpaces = false;
		private bool m_bAllowTrailingSpaces = false;

	#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	    #endregion
	
		/// <summary>
		/// Summary description for MaskedTextBox.
		/// </summary>
		public MaskedTextBox() 
		{
		  // This call is required by the Windows Form Designer.
		  InitializeComponent();

		}

		[DefaultValue(true)]
		public bool AllowInteriorSpaces
		{
			get
			{
				return m_bAllowInteriorSpaces;
			}
			set
			{
				m_bAllowInteriorSpaces = value;
			}
		}

		[DefaultValue(false)]
		public bool AllowLeadingSpaces
		{
			get
			{
				return m_bAllowLeadingSpaces;
			}
			set
			{
				m_bAllowLeadingSpaces = value;
			}			
		}

		[DefaultValue(false)]
		public bool AllowTrailingSpaces
		{
			get
			{
				return m_bAllowTrailingSpaces;
			}
			set
			{
				m_bAllowTrailingSpaces = value;
			}
		}

		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			// A paste is tested on the text it would produce, with the selection replaced, and
			// dropped whole if invalid.
			if(msg.Msg == WM_PASTE)
			{
				// get what we are trying to paste

                string strPasted = (string)Clipboard.GetDataObject().GetData(typeof(string));
				string strTest = Text.Substring(0, SelectionStart);
				strTest += strPasted;
				strTest += Text.Substring(SelectionStart + SelectionLength);
			
				if (ValidMaskedString(strTest) == false)
				{
					return;
				}
			}

			base.WndProc(ref msg);
		}
		
		private bool ValidMaskedString(string strString)
		{
			// Empty text is always valid.
			if (string.IsNullOrEmpty(strString))
			{
				return true;
			}				

			if (m_bAllowLeadingSpaces == false && strString[0] == ' ')
			{
				return false;
			}
			
			if (m_bAllowTrailingSpaces == false && strString[strString.Length - 1] == ' ')
			{
				return false;
			}

			if (m_bAllowInteriorSpaces == false)
			{
				// trim string
				strString = strString.Trim();

				if (strString.Contains(" "))
				{
					return false;
				}
			}

			// passed all tests
			return true;
		}

		public override bool PreProcessMessage(ref Message msg)
		{
			if (msg.Msg != WM_KEYDOWN)
			{
				return base.PreProcessMessage(ref msg);
			}

		     // Only the space key needs checking here, since other keys cannot break a space rule.
		     if (msg.WParam.ToInt32() == (int)Keys.Space)
			{
				char chKey = ' ';

				string strTest = Text.Substring(0, SelectionStart);
				strTest += chKey.ToString();
				strTest += Text.Substring(SelectionStart + SelectionLength);

				if (ValidMaskedString(strTest) == false)
				{
					return true;
				}	
			}
			
			return base.PreProcessMessage(ref msg);
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Invalid text set in code is ignored without any error, and the old text stays.
				if(ValidMaskedString(value))
					base.Text = value;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
