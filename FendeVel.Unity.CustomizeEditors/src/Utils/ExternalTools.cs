/*
 * Matches QKB data files to external editor executables and starts those tools. A file name is
 * classified by the first of six ".xxx." markers it contains, in the fixed order chp, gmr, vcb,
 * rgx, phx, sch. Each ToolApplication value carries its executable name in a Description
 * attribute, which is read back by reflection. LaunchToolApplication joins that name to the
 * AppPath setting from the ini file, builds tool-specific arguments and starts the process. The
 * Exited event goes either to a caller's handler or, through OnProcExited, to this instance's
 * ApplicationFinished event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using FendeVel.Controls.Forms;
using FendeVel.Controls;
using FendeVel.Platform;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    public class ExternalTools {
        /// <summary>
        /// Get file type by extension
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetTypeByExtension(string file) {
            //Use Contains here because of the possible QKB preparer format:
            //*.chp.#.dat
            //*.gmr.#.dat
            //*.vcb.#.dat
            //*.rgx.#.dat
            //*.phx.#.dat
            //*.sch.#.dat
            if (file.Contains(".chp.")) {
                // The first marker found wins, so a name containing both ".gmr." and ".chp." is
                // reported as ChopTable. For example, "x.vcb.2.dat" fails the chp and gmr checks
                // and returns "Vocab".
                return "ChopTable";
            } else if (file.Contains(".gmr.")) {
                return "Grammar";
            } else if (file.Contains(".vcb.")) {
                return "Vocab";
            } else if (file.Contains(".rgx.")) {
                return "Regex";
            } else if (file.Contains(".phx.")) {
                return "Phonetics";
            } else if (file.Contains(".sch.")) {
                return "Scheme";
            }
            // Returns null when no marker is present; GetApplicationByType then matches no case
            // and gives Unknown.
            return null;
        }

        /// <summary>
        /// Turns the type strings from GetTypeByExtension into tools, so chaining the two gives the
        /// same result as GetApplicationByExtension.
        /// </summary>
        public static ToolApplication GetApplicationByType(string fileType) {
            ToolApplication app = ToolApplication.Unknown;
            switch (fileType) {
                case "ChopTable":
                    app = ToolApplication.ChopTableEditor;
                    break;
                case "Grammar":
                    app = ToolApplication.GrammarEditor;
                    break;
                case "Regex":
                    app = ToolApplication.RegexLibEditor;
                    break;
                case "Phonetics":
                    app = ToolApplication.PhoneticsEditor;
                    break;
                case "Scheme":
                    app = ToolApplication.SchemeBuilderEditor;
                    break;
                case "Vocab":
                    app = ToolApplication.VocabularyEditor;
                    break;
            }
            return app;
        }

        /// <summary>
        /// Uses the same marker order as GetTypeByExtension, so both classify any path the same
        /// way.
        /// </summary>
        public static ToolApplication GetApplicationByExtension(string file) {
            //Use Contains here because of the possible QKB preparer format:
            //*.chp.#.dat
            //*.gmr.#.dat
            //*.vcb.#.dat
            //*.rgx.#.dat
            //*.phx.#.dat
            //*.sch.#.dat
            if (file.Contains(".chp.")) {
                return ToolApplication.ChopTableEditor;
            } else if (file.Contains(".gmr.")) {
                return ToolApplication.GrammarEditor;
            } else if (file.Contains(".vcb.")) {
                return ToolApplication.VocabularyEditor;
            } else if (file.Contains(".rgx.")) {
                return ToolApplication.RegexLibEditor;
            } else if (file.Contains(".phx.")) {
                return ToolApplication.PhoneticsEditor;
            } else if (file.Contains(".sch.")) {
                return ToolApplication.SchemeBuilderEditor;
            }
            return ToolApplication.Unknown;
        }

        /// <summary>
        /// Raised only for launches made through the four-argument LaunchToolApplication overload,
        /// with this instance as sender.
        /// </summary>
        public event EventHandler ApplicationFinished;
        /// <summary>
        /// Each member's Description holds the executable file name that GetEnumDescription returns
        /// and LaunchToolApplication runs; a member without a Description would fall back to its
        /// own name.
        /// </summary>
        public enum ToolApplication {
            [Description("Unknown")]
            Unknown,
            [Description("ParseTool.exe")]
            ParseDefinitionQuickEditor,
            [Description("GmrEdit.exe")]
            GrammarEditor,
            [Description("VcbEdit.exe")]
            VocabularyEditor,
            [Description("RgxEdit.exe")]
            RegexLibEditor,
            [Description("PhxEdit.exe")]
            PhoneticsEditor,
            [Description("ChpEdit.exe")]
            ChopTableEditor,
            [Description("SchBld.exe")]
            SchemeBuilderEditor,
            [Description("libcheck.exe")]
            LibCheck,//Cleanse Libary Manager Belong to this enumeration
            [Description("cmtguieasy.exe")]
            MergeTool,
            [Description("qkbmt_viewer.exe")]
            DiffViewer,
            [Description("dfv40convert.exe")]
            Dfv40Convert
        }

        /// <summary>
        /// Returns the Process whether or not Start succeeded; the caller's handler is attached to
        /// Exited before the start.
        /// </summary>
        public Process LaunchToolApplication(ToolApplication ta, string filepath, string qkbpath, string locales, EventHandler action) {
            // default application path environment variable
            string pathApp = DFRegistryAccess.ReadIniFile("ENVIRONMENT", "AppPath");
            // Trimming trailing separators and appending exactly one backslash makes "dir", "dir\"
            // and "dir/" all become "dir\" before the executable name is added.
            pathApp = pathApp.TrimEnd(new char[] { '\\', '/' });
            pathApp += "\\";
            string applicationName = GetEnumDescription(ta);
            Process proc = new Process();
            try {
                // Exited is raised only when EnableRaisingEvents is true, so this must be set for
                // the exit handler to run.
                proc.EnableRaisingEvents = true;
                proc.Exited += action;
                proc.StartInfo.FileName = pathApp + applicationName;
                proc.StartInfo.Verb = "Open";
                proc.StartInfo.Arguments = GetToolArguments(ta, filepath, qkbpath, locales);
                proc.Start();
            } //catch invalid operation exception
            catch (InvalidOperationException ex) {
                PopupMessageBox.Error("Properties.Resources.LaunchApplication_InvalidOperation", ex);
            } //catch the win32 error
            catch (Win32Exception ex) {
                // Native error 2 produces a warning naming the full path that was tried, and error
                // 5 produces an error message; other native codes show no message.
                if (ex.NativeErrorCode == 2) {
                    PopupMessageBox.Warning("The application could not be found.  Please check that the file exists.  [" + proc.StartInfo.FileName + "]");
                } else if (ex.NativeErrorCode == 5) {
                    PopupMessageBox.Error("Properties.Resources.LaunchApplication_Permissions", ex);
                }
            }
            return proc;
        }

        public Process LaunchToolApplication(ToolApplication ta, string filepath, string qkbpath, string locales) {
            // Routes process exit through OnProcExited so that subscribers to ApplicationFinished
            // are notified.
            return LaunchToolApplication(ta, filepath, qkbpath, locales, OnProcExited);
        }

        private void OnProcExited(object sender, EventArgs e) {
            if (ApplicationFinished != null) {
                ApplicationFinished.Invoke(this, new EventArgs());
            }
        }
        /// <summary>
        /// filepath must not be null for the scheme, editor and MergeTool branches, because they
        /// read its Length; an empty path switches those tools to open by QKB and locale instead of
        /// by file. For example, SchemeBuilderEditor with "x.sch.1.dat" and QKB "Q" gives -A OPEN
        /// -T SCHEME -F "x.sch.1.dat" -Q "Q".
        /// </summary>
        private string GetToolArguments(ToolApplication tool, string filepath, string qkbpath, string locales) {
            string args = "";
            switch (tool) {
                case ToolApplication.SchemeBuilderEditor: {
                        if (filepath.Length > 0) {
                            args = string.Format("-A OPEN -T SCHEME -F \"{0}\" -Q \"{1}\"", filepath, qkbpath);
                        } else {
                            args = string.Format("-A OPEN -T SCHEME -Q \"{0}\" -LOCALE \"{1}\"", qkbpath, locales);
                        }
                        break;
                    }
                case ToolApplication.GrammarEditor:
                case ToolApplication.VocabularyEditor:
                case ToolApplication.RegexLibEditor:
                case ToolApplication.PhoneticsEditor:
                case ToolApplication.ChopTableEditor: {
                        if (filepath.Length > 0) {
                            args = string.Format("-A OPEN -F \"{0}\" -Q \"{1}\"", filepath, qkbpath);
                        } else {
                            args = string.Format("-A OPEN -Q \"{0}\" -LOCALE \"{1}\"", qkbpath, locales);
                        }
                        break;
                    }
                case ToolApplication.ParseDefinitionQuickEditor: {
                        // A locale list containing '|' means several locales, and then an empty
                        // locale is passed: "a|b" splits into two parts and gives "", while "a" is
                        // passed through unchanged.
                        string locale = locales.Split('|').Length > 1 ? "" : locales;
                        if (string.IsNullOrEmpty(filepath)) {
                            args = string.Format("-A OPEN -Q \"{0}\" -LOCALE \"{1}\"", qkbpath, locale);
                        } else {
                            // The file path is quoted here, so a path with spaces stays a single
                            // argument.
                            args = string.Format("-A OPEN -Q \"{0}\" -LOCALE \"{1}\" \"{2}\"", qkbpath, locale, filepath);
                        }
                        break;
                    }
                case ToolApplication.MergeTool: {
                        if (filepath.Length > 0) {
                            // Produces a leading space followed by the quoted path, for example `
                            // "f.qkb"`.
                            args += @" """ + filepath + @"""";
                        }
                        break;
                    }
                case ToolApplication.DiffViewer: {
                        break;
                    }
                default: {
                        // Unknown, LibCheck and Dfv40Convert receive the raw path as their whole
                        // argument string, without quotes.
                        args += filepath;
                        break;
                    }
            }
            return args;
        }

        public string GetEnumDescription(Enum value) {
            // The field is looked up by value.ToString(), so value must be a named member;
            // GrammarEditor, for example, yields "GmrEdit.exe".
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
                return value.ToString();
            else
                return attributes[0].Description;
        }

        /// <summary>
        /// Scans the members in declaration order and returns the first one whose description
        /// equals value, so "VcbEdit.exe" gives VocabularyEditor; it returns null when none match.
        /// </summary>
        public Enum GetDescriptionEnum(string value, Type enumtype) {
            foreach (Enum enumvalue in Enum.GetValues(enumtype)) {
                if (value == GetEnumDescription(enumvalue))
                    return enumvalue;
            }
            return null;
        }
    }
}
