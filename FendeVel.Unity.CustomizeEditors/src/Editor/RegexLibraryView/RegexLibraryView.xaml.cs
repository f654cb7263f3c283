using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryView
{
    /// <summary>
    /// Interaction logic for RegexLibraryView.xaml
    /// </summary>
    public partial class RegexLibraryView : UserControl, IRegexLibraryView
    {
        /// <summary>
        /// Default constructor for the regular expression library view
        /// </summary>
        public RegexLibraryView()
        {
            InitializeComponent();
        }
    }
}
