/*
 * Feeds a node's property items into a container view: setting Node clears the view and adds one
 * entry per item, and disposing the presenter disposes the view. The view is fixed at construction
 * and exposed untyped through View.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public class NodePropertiesPresenter : INodePropertiesPresenter
    {
        private IPropertyItemContainerView view;

        public NodePropertiesPresenter(IPropertyItemContainerView view)
        {
            this.view = view;
        }

        public INodePropertyPM Node
        {
            set
            {
                IEnumerable<IPropertyItem> iList = null;

                // A null node leaves the list null, so the view is only cleared.
                if (value != null)
                {
                    iList = value.PropertyItems;
                }

                InitViews(iList);
            }
        }

        public object View
        {
            get { return view; }
        }

        protected void InitViews(IEnumerable<IPropertyItem> iList)
        {
            view.Clear();

            if (iList != null)
            {
                foreach (IPropertyItem item in iList)
                {
                    view.AddItem(item);                    
                }
            }
        }

        public void Dispose()
        {
            view.Dispose();
        }
    }
}
