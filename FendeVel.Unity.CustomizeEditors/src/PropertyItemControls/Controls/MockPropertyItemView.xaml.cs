/*
 * User control whose only behavior is to show the given type string, followed by a fixed
 * mock-control caption, in its label.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls
{
    public partial class MockPropertyItemView : UserControl
    {
        public MockPropertyItemView(string type)
        {
            InitializeComponent();
            lbl.Content = type + " : Mock Porperty Item Control";
        }
    }
}
