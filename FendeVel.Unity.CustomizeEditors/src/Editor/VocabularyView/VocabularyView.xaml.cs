using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyView
{
    /// <summary>
    /// Interaction logic for VocabularyView.xaml
    /// </summary>
    public partial class VocabularyView : UserControl, IVocabularyView
    {
        /// <summary>
        /// Default constructor for the vocabulary view
        /// </summary>
        public VocabularyView()
        {
            InitializeComponent();
        }
    }
}
