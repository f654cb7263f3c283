/*
 * An empty ListBoxItem subclass that NodesControl creates as the container for every item it
 * shows.
 */
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.DatabaseConnection.Shapes;

using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Controls {
    public class DiagramListBoxItem : ListBoxItem {
        public DiagramListBoxItem() {
        }
    }
}
