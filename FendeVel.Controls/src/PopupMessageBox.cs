using System;
using System.Windows.Forms;

namespace FendeVel.Controls
{
	/// <summary>
	/// Message boxes captioned with the product name: questions, warnings, and errors that show the
	/// exception's message (and its stack trace).
	/// </summary>
	public static class PopupMessageBox
	{
		public static DialogResult YesNoQuestion(string message)
		{
			return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static void Warning(string message)
		{
			MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void Error(string message, Exception exception)
		{
			string text = message;
			if (exception != null && exception.StackTrace == null)
				text = String.Format(FendeVel.Controls.Properties.Resources.PopupMessageBox_ErrorMsg, message, exception.Message);
			else if (exception != null)
				text = String.Format(FendeVel.Controls.Properties.Resources.PopupMessageBox_ErrorMsgStack, message, exception.Message, exception.StackTrace);
			MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
