/*
 * A text box that accepts only digits plus, when enabled, spaces, one decimal point and one
 * leading minus sign. PreProcessMessage checks typed keys and WndProc checks pasted text. Each
 * builds the text that would result from replacing the current selection and discards the input if
 * ValidNumberString rejects it. Assigning Text uses the same check, so a rejected value leaves the
 * old text in place.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace FendeVel.Controls
{
/// <summary>
/// Summary description for NumericTextBox.
/// </summary>
	public class NumericTextBox : TextBox
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_PASTE = 0x0302;

		private bool m_bAllowSpaces = false;
		private bool m_bAllowDecimal = false;
		private bool m_bAllowNegatives = false;

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	    #endregion
		
		/// <summary>
		/// Summary description for NumericTextBox.
		/// </summary>
		public NumericTextBox()
		{
			InitializeComponent();
		}

		[DefaultValue(false)]
		public bool AllowSpaces
		{
			get
			{
				return m_bAllowSpaces;
			}
			set
			{
				m_bAllowSpaces = value;
			}
		}
		
		[DefaultValue(false)]
		public bool AllowDecimal
		{
			get
			{
				return m_bAllowDecimal;
			}
			set
			{
				m_bAllowDecimal = value;
			}
		}
		
		[DefaultValue(false)]
		public bool AllowNegatives
		{
			get
			{
				return m_bAllowNegatives;
			}
			set
			{
				m_bAllowNegatives = value;
			}
		}
		
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			if(msg.Msg == WM_PASTE)
			{
				// get what we are trying to paste

                string strPasted = (string)Clipboard.GetDataObject().GetData(typeof(string));
				string strTest = Text.Substring(0, SelectionStart);
				strTest += strPasted;
				strTest += Text.Substring(SelectionStart + SelectionLength);
			
				if (ValidNumberString(strTest) == false)
				{
					return;
				}
			}

			base.WndProc(ref msg);
		}
		private bool ValidNumberString(string strNumber)
		{
			int iSpaces = 0;
			int iDecimals = 0;
			int iNegatives = 0;
			char chFirstChar = ' ';
			char chCurrentChar = ' ';

			for(int i = 0; i < strNumber.Length; ++i)
			{
				chCurrentChar = strNumber[i];

				// chFirstChar starts as a space, so it ends up holding the first non-space
				// character, which the minus rule checks.
				if (chFirstChar == ' ' && chCurrentChar != ' ')
				{
					chFirstChar = chCurrentChar;
				}

				if (chCurrentChar == ' ')
				{
					iSpaces++;
				}
				else if (chCurrentChar == '.')
				{
					iDecimals++;
				}
				else if (chCurrentChar == '-')
				{
					iNegatives++;
				}
				else if (char.IsDigit(chCurrentChar) == false)
				{
					// Any character other than space, '.', '-' or a digit fails at once.
					// char.IsDigit also accepts digits from other scripts.
					return false;
				}

			}

			if (iSpaces > 0 && m_bAllowSpaces == false)
			{
				return false;
			}

			if (iDecimals > 0)
			{
				if (iDecimals > 1 || m_bAllowDecimal == false)
				{
					return false;
				}
			}

			if (iNegatives > 0)
			{
				// A minus must appear once, as the first non-space character. For example, ' -12'
				// passes when spaces and negatives are allowed, while '1-2' fails because its
				// first character is '1'.
				if (iNegatives > 1 || m_bAllowNegatives == false
					|| chFirstChar != '-')
				{
					return false;
				}
			}

			// if we made it this far all the conditions passed
			return true;
		}

		public override bool PreProcessMessage(ref Message msg)
		{
			if (msg.Msg != WM_KEYDOWN)
			{
				return base.PreProcessMessage(ref msg);
			}

			Keys kKey = (Keys)msg.WParam.ToInt32();
			
			// Shift is excluded because Shift with a top-row digit, period or minus key types a
			// symbol instead.
			bool bIsNumber = ((kKey >= Keys.D0 && kKey <= Keys.D9)
				|| (kKey >= Keys.NumPad0 && kKey <= Keys.NumPad9)) 
				&& (Control.ModifierKeys != Keys.Shift);				
			bool bIsControl = kKey == Keys.Control;
			bool bIsCopy = (kKey == Keys.C) && (Control.ModifierKeys == Keys.Control);
			bool bIsPaste= (kKey == Keys.V) && (Control.ModifierKeys == Keys.Control);
			bool bIsCut = (kKey == Keys.X) && (Control.ModifierKeys == Keys.Control);
			bool bIsUndo = (kKey == Keys.Z) && (Control.ModifierKeys == Keys.Control);
			bool bIsHome = kKey == Keys.Home;
			bool bIsEnd = kKey == Keys.End;
			bool bIsTab = kKey == Keys.Tab;
			bool bIsReturn = kKey == Keys.Return;				
			bool bIsDelete = kKey == Keys.Delete;
			bool bIsSpace = kKey == Keys.Space;
			bool bIsDecimal = kKey == Keys.OemPeriod && (Control.ModifierKeys != Keys.Shift);
			bool bIsNegative = kKey == Keys.OemMinus && (Control.ModifierKeys != Keys.Shift);
			bool bIsBackspace = kKey == Keys.Back;
			bool bIsArrow = kKey == Keys.Up || kKey == Keys.Down ||
				kKey == Keys.Left || kKey == Keys.Right;

			// The key is turned into the character it would insert and tested in place. For text
			// '12' with the caret at 0, a minus key gives '-12', which passes only when
			// AllowNegatives is set.
			if (bIsNumber || bIsSpace || bIsDecimal || bIsNegative)
			{
				char chKey = ' ';

				if (kKey >= Keys.D0 && kKey <= Keys.D9)
				{
					chKey = (char)('0' + ((int)kKey - (int)Keys.D0));
				}
				else if (kKey >= Keys.NumPad0 && kKey <= Keys.NumPad9)
				{
					chKey = (char)('0' + ((int)kKey - (int)Keys.NumPad0));
				}
				else if (bIsSpace)
				{
					chKey = ' ';
				}
				else if (bIsDecimal)
				{
					chKey = '.';
				}
				else
				{
					chKey = '-';
				}

				string strTest = Text.Substring(0, SelectionStart);
				strTest += chKey.ToString();
				strTest += Text.Substring(SelectionStart + SelectionLength);

				if (ValidNumberString(strTest) == false)
				{
					// Returning true marks the message as handled, so the key never reaches the
					// text box.
					return true;
				}	

				return base.PreProcessMessage(ref msg);
			}

			if (bIsControl || bIsDelete || bIsBackspace ||
				bIsArrow || bIsCopy || bIsPaste || bIsCut ||
				bIsUndo || bIsHome || bIsEnd || bIsTab || bIsReturn)
			{
				// Editing, navigation and clipboard keys pass through unchanged, while every other
				// key, letters included, is swallowed.
				return base.PreProcessMessage(ref msg);
			}

			// all else is denied
			return true;
		}

		public int TextAsInt
		{
			get
			{
				// int.Parse throws a FormatException when Text is empty, only '-', or contains a
				// decimal point.
				return int.Parse(Text);
			}
		}
		public decimal TextAsDecimal
		{
			get
			{
				return decimal.Parse(Text);
			}
		}
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// A null value skips validation, since ValidNumberString reads the length of its
				// argument.
				if(value == null || ValidNumberString(value))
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
