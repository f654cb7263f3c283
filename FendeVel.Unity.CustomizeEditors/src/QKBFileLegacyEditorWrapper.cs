/*
 * Starts and tracks one external legacy editor process for a single QKB file, and removes itself
 * by file ID from a dictionary of open editors that it shares with its creator. The first call to
 * OpenEditor either warns that the file is locked and disposes, or launches the matching tool
 * through ExternalTools with OnProcessEnd as the exit handler. Later calls bring the running
 * editor's window to the front instead. Both process exit and Dispose end in Dispose, which asks a
 * still-running editor to close and then drops the cache entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors {
    public class QKBFileLegacyEditorWrapper : IDisposable {
        private IUnityContainer container;
        private IQKBLocaleService svcLocale;
        private IMessageBoxService svcMsg;
        private IQKBFileEntity file;
        /// <summary>
        /// Shared with the code that created this wrapper; this class only removes its own entry,
        /// keyed by file.ID, and never adds one.
        /// </summary>
        private Dictionary<string, QKBFileLegacyEditorWrapper> legacyEditorsCache;
        /// <summary>
        /// Null until a launch and again after exit or Dispose; OpenEditor uses it to choose
        /// between launching and refocusing.
        /// </summary>
        private Process process;

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        public QKBFileLegacyEditorWrapper(IUnityContainer container,
                                          IQKBLocaleService svcLocale,
                                          IMessageBoxService svcMsg,
                                          Dictionary<string, QKBFileLegacyEditorWrapper> legacyEditorsCache,
                                          IQKBFileEntity file) {
            this.container = container;
            this.svcLocale = svcLocale;
            this.svcMsg = svcMsg;
            this.legacyEditorsCache = legacyEditorsCache;
            this.file = file;
        }

        public void OpenEditor() {
            if (process == null) {
                // A locked file is never launched, and disposing here drops the cache entry so no
                // wrapper stays registered for a file that was not opened.
                if (file.IsLocked) {
                    svcMsg.Show(string.Format(Properties.Resources.QKBFileEditorLockedMessageBoxFmt, file.Name),
                        Properties.Resources.WarningDialogTitle,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                    Dispose();
                    return;
                }

                // The tool is picked from the ".xxx." marker in the file path, and the QKB folder
                // and locale ISO name become command-line arguments.
                process = new ExternalTools().LaunchToolApplication(ExternalTools.GetApplicationByExtension(file.FilePath),
                                                              file.FilePath,
                                                              file.Locale.QKB.Path,
                                                              file.Locale.ISOName,
                                                              OnProcessEnd);
            } else {
                // The editor is already running, so its main window is restored if minimized and
                // then brought to the foreground.
                IntPtr WindowHandle = IntPtr.Zero;
                WindowHandle = process.MainWindowHandle;
                ShowWindowAsync(new HandleRef(null, WindowHandle), SW_RESTORE);
                SetForegroundWindow(process.MainWindowHandle);
            }
        }

        private void OnProcessEnd(object sender, EventArgs e) {
            // Clearing the handle first means Dispose skips CloseMainWindow on a process that has
            // already exited and only removes the cache entry.
            process = null;
            Dispose();
        }

        public void Dispose() {
            // The handle is cleared in finally even if closing fails. A later Exited event then
            // reaches Dispose again, and Dictionary.Remove on a missing key simply returns false,
            // so repeated disposal is harmless.
            if (process != null) {
                try {
                    process.CloseMainWindow();
                } catch (Exception e) {
                    log.ErrorFormat("Error when close {0} editor for: {1}", file.Name, e.Message);
                } finally {
                    process = null;
                }
            }

            legacyEditorsCache.Remove(file.ID);
        }

        [DllImport("user32.dll")]
        public static extern bool CloseWindow(IntPtr WindowHandle);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(HandleRef hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr WindowHandle);

        public const int SW_RESTORE = 9;
    }
}
