// Stand-in for Prism 2's Region: holds the views added to it and which of them are active. A region
// that shows one view at a time (a content control's) keeps only the last activated view active.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class Region : IRegion
    {
        private readonly ViewsCollection views = new ViewsCollection();
        private readonly ViewsCollection activeViews = new ViewsCollection();
        private readonly Dictionary<object, string> viewNames = new Dictionary<object, string>();

        public Region()
        {
        }

        public Region(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public IViewsCollection Views
        {
            get { return views; }
        }

        public IViewsCollection ActiveViews
        {
            get { return activeViews; }
        }

        public IRegionManager RegionManager { get; set; }

        /// <summary>True when the region shows one view at a time (activating one deactivates the others).</summary>
        public bool SingleActive { get; set; }

        public IRegionManager Add(object view)
        {
            return Add(view, null, false);
        }

        public IRegionManager Add(object view, string viewName)
        {
            return Add(view, viewName, false);
        }

        public virtual IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            if (view == null) throw new ArgumentNullException("view");
            if (views.Contains(view)) throw new InvalidOperationException("The view is already in the region " + Name + ".");
            if (viewName != null)
            {
                if (GetView(viewName) != null)
                    throw new InvalidOperationException("A view named " + viewName + " is already in the region " + Name + ".");
                viewNames[view] = viewName;
            }
            IRegionManager manager = createRegionManagerScope && RegionManager != null
                ? RegionManager.CreateRegionManager()
                : RegionManager;
            views.Add(view);
            return manager;
        }

        public virtual void Remove(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in the region " + Name + ".");
            activeViews.Remove(view);
            views.Remove(view);
            viewNames.Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in the region " + Name + ".");
            if (activeViews.Contains(view)) return;
            if (SingleActive)
            {
                foreach (object active in activeViews.ToList()) activeViews.Remove(active);
            }
            activeViews.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in the region " + Name + ".");
            activeViews.Remove(view);
        }

        public object GetView(string viewName)
        {
            return viewNames.Where(p => p.Value == viewName).Select(p => p.Key).FirstOrDefault();
        }
    }
}
