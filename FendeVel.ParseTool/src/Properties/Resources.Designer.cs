// Strongly typed access to Properties/Resources.resx (the form the resource designer writes).
namespace FendeVel.ParseTool.Properties {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("FendeVel.ParseTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AppTitle {
            get { return ResourceManager.GetString("AppTitle", resourceCulture); }
        }

        internal static string NewChopperNamePlaceholder {
            get { return ResourceManager.GetString("NewChopperNamePlaceholder", resourceCulture); }
        }

        internal static string NewGrammarNamePlaceholder {
            get { return ResourceManager.GetString("NewGrammarNamePlaceholder", resourceCulture); }
        }

        internal static string NewRegexlibNamePlaceholder {
            get { return ResourceManager.GetString("NewRegexlibNamePlaceholder", resourceCulture); }
        }

        internal static string NewVocabNamePlaceholder {
            get { return ResourceManager.GetString("NewVocabNamePlaceholder", resourceCulture); }
        }

        internal static string Yes {
            get { return ResourceManager.GetString("Yes", resourceCulture); }
        }

        internal static string No {
            get { return ResourceManager.GetString("No", resourceCulture); }
        }

        internal static System.Drawing.Bitmap add {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("add", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap basic {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("basic", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap catalog {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("catalog", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap datatype {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("datatype", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap delete {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap derived {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("derived", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap down {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("down", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap dsn {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("dsn", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap edit {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("edit", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap filter {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filter", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folderclosed {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folderclosed", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folderopen {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folderopen", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap globe {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("globe", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap grammar {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("grammar", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap growfont {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("growfont", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap info {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("info", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap inhdatatype {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("inhdatatype", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap inhparsedefn {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("inhparsedefn", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap logo {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("logo", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap newproj {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("newproj", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap odbc {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("odbc", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap ODBC2 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ODBC2", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap openproj {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("openproj", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap parsedefn {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("parsedefn", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap refresh {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("refresh", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap repos_report {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("repos_report", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap rule_high {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rule_high", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap rule_low {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rule_low", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap rule_med {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rule_med", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap rule_none {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rule_none", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap rule_vhigh {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rule_vhigh", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap rule_vlow {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rule_vlow", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap saveproj {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveproj", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap schema {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("schema", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap shrinkfont {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("shrinkfont", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap table {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("table", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap TableServerManager {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("TableServerManager", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap up {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("up", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap upfolder {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("upfolder", resourceCulture))); }
        }

        internal static System.Drawing.Icon main_app {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("main_app", resourceCulture))); }
        }

        internal static System.Drawing.Icon repos_folder {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("repos_folder", resourceCulture))); }
        }
    }
}
