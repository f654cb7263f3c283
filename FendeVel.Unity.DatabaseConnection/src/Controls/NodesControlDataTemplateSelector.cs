/*
 * Chooses a DataTemplate for each item: items that are IDiagramShape and also INodePM get
 * NodeTemplate, those that are IDiagramShape and also ILinkPM get LinkTemplate, and everything
 * else, including null, falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.DatabaseConnection.Shapes;

namespace FendeVel.Unity.DatabaseConnection.Controls {
    public class NodesControlDataTemplateSelector : DataTemplateSelector {
        public DataTemplate NodeTemplate {
            get;
            set;
        }

        public DataTemplate LinkTemplate {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            if (item == null || item is IDiagramShape == false) {
                return base.SelectTemplate(item, container);
            }

            // An item that implements both INodePM and ILinkPM gets NodeTemplate because this test
            // runs first.
            if (item is INodePM) {
                return NodeTemplate;
            }

            if (item is ILinkPM) {
                return LinkTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
