// Stand-in for Prism 2's Region: holds the views added to it and which of them are active. A region
// that shows one view at a time (a content control's) keeps only the last activated view active.
using System;
using System.Linq;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class Region : IRegion
    {
        private readonly ViewsCollection views = new ViewsCollection();
        private readonly ViewsCollection activeViews = new ViewsCollection();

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
            if (view == null) throw new ArgumentNullException("view");
            if (views.Contains(view)) throw new InvalidOperationException("The view is already in the region " + Name + ".");
            views.Add(view);
            return RegionManager;
        }

        public virtual void Remove(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in the region " + Name + ".");
            activeViews.Remove(view);
            views.Remove(view);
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
    }
}
