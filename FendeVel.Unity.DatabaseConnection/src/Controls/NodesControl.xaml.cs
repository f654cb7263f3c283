/*
 * A ListBox that loads its XAML through InitializeComponent and wraps each item in a
 * DiagramListBoxItem rather than a plain ListBoxItem.
 */
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.DatabaseConnection.Shapes;

using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Controls {
    public partial class NodesControl : ListBox {
        public NodesControl() {
            InitializeComponent();
        }

        protected override DependencyObject GetContainerForItemOverride() {
            return new DiagramListBoxItem();
        }
    }
}
