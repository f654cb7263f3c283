using System;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using FendeVel.Framework.Logging;
using System.Windows;
using System.Windows.Threading;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
	/// <summary>
	/// Provides the method to show the user the error dialog.
	/// </summary>
	public class QKBErrorService : IQKBErrorService
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="QKBErrorService"/> class.
		/// </summary>
		/// <param name="container">Unity container.</param>
		/// <param name="svcMsg">Message box service.</param>
		public QKBErrorService(IUnityContainer container, IMessageBoxService svcMsg)
		{
			this.container = container;
			this.svcMsg = svcMsg;
		} 

		#endregion

		#region Private fields

		private IUnityContainer container;
		private IMessageBoxService svcMsg; 

		#endregion

		#region Private methods

		private delegate void MessageDelegate(string title, string message, MessageBoxButton button, MessageBoxImage image);

		private void Show(string title, string message, MessageBoxButton button, MessageBoxImage image)
		{
			svcMsg.Show(message, title, button, image);
		}

		#endregion

		#region IQKBErrorService members

		/// <summary>
		/// Prompts a message window with specified message and parameters.
		/// </summary>
		/// <param name="owner">Window that owns this dialog box.</param>
		/// <param name="title">Message box title.</param>
		/// <param name="message">Message box prompt text.</param>
		/// <param name="button">Message button.</param>
		/// <param name="image">Message image.</param>
		/// <returns><see cref="MessageBoxResult"/> that identifies the <see cref="MessageBoxButton"/> that was clicked.</returns>
		public MessageBoxResult PromptMessage(Window owner, string title, string message, MessageBoxButton button, MessageBoxImage image)
		{
            // Without a running WPF application there is no dispatcher or main window, so no
            // dialog is shown and None is returned.
            if (Application.Current == null)
            {
                return MessageBoxResult.None;
            }

			// A dialog may only be created on the UI thread; a caller on any other thread must be
			// marshalled onto the dispatcher.
			if (!Application.Current.Dispatcher.CheckAccess()) // The request is not from the UI thread.
			{
				// BeginInvoke queues the dialog and returns at once, so the caller never waits for
				// the user and the owner argument is not used on this path.
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new MessageDelegate(Show), title, message, button, image);

				// The real choice is unknown at this point; OK is returned regardless of the
				// button set, so callers off the UI thread cannot tell what the user clicked.
				return MessageBoxResult.OK;
			}
			else
			{
                if (owner != null)
                {
                    return svcMsg.Show(owner, message, title, button, image);
                }

                // With no owner given, the main window owns the dialog so it stays in front of the
                // application.
                return svcMsg.Show(Application.Current.MainWindow, message, title, button, image);
			}
		}

		/// <summary>
		/// Prompts a message window with specified message and parameters.
		/// </summary>
		/// <param name="title">Message box title.</param>
		/// <param name="message">Message box prompt text.</param>
		/// <param name="button">Message button.</param>
		/// <param name="image">Message image.</param>
		/// <returns><see cref="MessageBoxResult"/> that identifies the <see cref="MessageBoxButton"/> that was clicked.</returns>
		public MessageBoxResult PromptMessage(string title, string message, MessageBoxButton button, MessageBoxImage image)
		{
			return PromptMessage(null, title, message, button, image);
		}

		/// <summary>
		/// Notifies the user accordingly based on the exception type.
		/// </summary>
		/// <param name="owner">Window that owns this dialog box.</param>
		/// <param name="title">Message box title.</param>
		/// <param name="msgFormat">Message format, typically, "Hint - Error. Exception - {0}".</param>
		/// <param name="ex">The thrown exception.</param>
		/// <param name="button">Message button.</param>
		/// <returns><see cref="MessageBoxResult"/> that identifies the <see cref="MessageBoxButton"/> that was clicked.</returns>
		/// For a <see cref="FendeVel.BlueFusionPP.BFExceptionSingle"/> exception, the error dialog would look like:
		/// Quality Knowledge Base (QKB) Manager
		/// Hint - BF_InitializeFilePlatform error. Exception - Input locale Chinese is not permitted.
		/// [Ok]
		public MessageBoxResult PromptException(Window owner, string title, string msgFormat, Exception ex, MessageBoxButton button)
		{
			// msgFormat takes exactly one placeholder, filled with the exception text; a
			// BFExceptionSingle supplies its own GetMessage() text instead of Message.
			string message = string.Format(msgFormat, ex is BlueFusionPP.BFExceptionSingle ? (ex as BlueFusionPP.BFExceptionSingle).GetMessage() : ex.Message);

			// Errors are always shown with the Hand (stop) icon.
			return PromptMessage(owner, title, message, button, MessageBoxImage.Hand);
		}

		/// <summary>
		/// Notifies the user accordingly based on the exception type.
		/// </summary>
		/// <param name="title">Message box title.</param>
		/// <param name="msgFormat">Message format, typically, "Hint - Error. Exception - {0}".</param>
		/// <param name="ex">The thrown exception.</param>
		/// <param name="button">Message button.</param>
		/// <returns><see cref="MessageBoxResult"/> that identifies the <see cref="MessageBoxButton"/> that was clicked.</returns>
		/// For a <see cref="FendeVel.BlueFusionPP.BFExceptionSingle"/> exception, the error dialog would look like:
		/// Quality Knowledge Base (QKB) Manager
		/// Hint - BF_InitializeFilePlatform error. Exception - Input locale Chinese is not permitted.
		/// [Ok]
		public MessageBoxResult PromptException(string title, string msgFormat, Exception ex, MessageBoxButton button)
		{
			return PromptException(null, title, msgFormat, ex, button);
		}

		/// <summary>
		/// Logs the error, using the message of a <see cref="FendeVel.BlueFusionPP.BFExceptionSingle"/> exception where given.
		/// </summary>
		/// <param name="log">The log instance.</param>
		/// <param name="msgFormat">Message format passed into the <see cref="ILog.ErrorFormat"/>.</param>
		/// <param name="ex">The thrown exception.</param>
        /// <param name="args">(Optional) Object array that contains zero or more objects to format.</param>
		public void LogError(ILog log, string msgFormat, Exception ex, params object[] args)
		{
			if (ex is BlueFusionPP.BFExceptionSingle)
			{
                // When args is given, the array goes to ErrorFormat as one extra argument after
                // the exception text, so msgFormat's {1} receives the array object.
                if (args != null)
                    log.ErrorFormat(msgFormat, (ex as BlueFusionPP.BFExceptionSingle).GetMessage(), args);
                else
				    log.ErrorFormat(msgFormat, (ex as BlueFusionPP.BFExceptionSingle).GetMessage());
			}
			else
			{
                // Other exceptions are passed whole, so the formatted text comes from the
                // exception's ToString rather than only its message.
                if (args != null)
                    log.ErrorFormat(msgFormat, ex, args);
                else
				    log.ErrorFormat(msgFormat, ex);
			}
		}

        /// <summary>
        /// Logs the error, using the message of a <see cref="FendeVel.BlueFusionPP.BFExceptionSingle"/> exception where given.
        /// </summary>
        /// <param name="log">The log instance.</param>
        /// <param name="msgFormat">Message format passed into the <see cref="ILog.ErrorFormat"/>.</param>
        /// <param name="ex">The thrown exception.</param>
        public void LogError(ILog log, string msgFormat, Exception ex)
        {
            // Passing null selects the branches that format with the exception text alone.
            this.LogError(log, msgFormat, ex, null);
        }

		#endregion
	}
}
