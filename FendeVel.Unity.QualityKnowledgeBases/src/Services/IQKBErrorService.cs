/*
 * Contract for showing message boxes and exception prompts, with or without an owner window, and
 * for writing an error with its exception to a log the caller supplies.
 */
using System;
using System.Windows;
using FendeVel.Framework.Logging;

namespace FendeVel.Unity.QualityKnowledgeBases.Services {

	/// <summary>
	/// Provides methods to prompt error, and log critical errors.
	/// </summary>
	public interface IQKBErrorService {
		MessageBoxResult PromptMessage(Window owner, string title, string message, MessageBoxButton button, MessageBoxImage image);
		MessageBoxResult PromptMessage(string title, string message, MessageBoxButton button, MessageBoxImage image);
		MessageBoxResult PromptException(string title, string msgFormat, Exception ex, MessageBoxButton button);
		MessageBoxResult PromptException(Window owner, string title, string msgFormat, Exception ex, MessageBoxButton button);
		/// <summary>
		/// This overload also takes params arguments for the message format; the one below takes
		/// only the format and the exception.
		/// </summary>
		void LogError(ILog log, string msgFormat, Exception ex, params object[] args);
		void LogError(ILog log, string msgFormat, Exception ex);
	}

}
