/*
 * A WPF control that shows one diagram link. LinkPM is only a typed view of DataContext, so
 * assigning it rebinds the XAML and reading it casts whatever context is currently set.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    /// <summary>
    /// Interaction logic for DiagramLinkView.xaml
    /// </summary>
    public partial class DiagramLinkView : UserControl, IDiagramLinkView
    {
        public DiagramLinkView()
        {
            InitializeComponent();
        }

        public FendeVel.Unity.DatabaseConnection.Shapes.ILinkPM LinkPM
        {
            get
            {
                return (ILinkPM)DataContext;
            }

            set
            {
                DataContext = value;
            }
        }
    }
}
