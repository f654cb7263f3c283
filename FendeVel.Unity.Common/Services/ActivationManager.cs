using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Keeps track of which registered views are active. A view becomes active when the keyboard focus moves
    /// into it; the views that held the activation before and don't hold the focus lose it. Moving the focus
    /// outside every registered view (to a menu or tool bar) leaves the activation where it was, so the shared
    /// commands keep acting on the last active view.
    /// </summary>
    public class ActivationManager
    {
        private static readonly ActivationManager instance = new ActivationManager();

        private readonly Dictionary<DependencyObject, ActivationChangedEventHandler> listeners =
            new Dictionary<DependencyObject, ActivationChangedEventHandler>();
        private readonly List<DependencyObject> active = new List<DependencyObject>();

        public static ActivationManager Instance
        {
            get { return instance; }
        }

        /// <summary>The registered views that are active now.</summary>
        public IEnumerable<DependencyObject> ActiveElements
        {
            get { return active.ToList(); }
        }

        public static void SetActivationChangedListener(DependencyObject element, ActivationChangedEventHandler handler)
        {
            instance.Register(element, handler);
        }

        /// <summary>For callers that hold a view by its interface: the view must be a DependencyObject.</summary>
        public static void SetActivationChangedListener(object element, ActivationChangedEventHandler handler)
        {
            SetActivationChangedListener((DependencyObject)element, handler);
        }

        public static void ClearActivationChangedListener(object element)
        {
            ClearActivationChangedListener((DependencyObject)element);
        }

        public static void ClearActivationChangedListener(DependencyObject element)
        {
            instance.Unregister(element);
        }

        public static bool GetIsActive(DependencyObject element)
        {
            return element != null && instance.active.Contains(element);
        }

        private void Register(DependencyObject element, ActivationChangedEventHandler handler)
        {
            if (element == null || handler == null) return;
            bool known = listeners.ContainsKey(element);
            listeners[element] = handler;
            if (known) return;
            var uiElement = element as UIElement;
            if (uiElement != null)
            {
                uiElement.IsKeyboardFocusWithinChanged += OnFocusWithinChanged;
                if (uiElement.IsKeyboardFocusWithin) Activate();
            }
        }

        private void Unregister(DependencyObject element)
        {
            if (element == null || !listeners.Remove(element)) return;
            active.Remove(element);
            var uiElement = element as UIElement;
            if (uiElement != null) uiElement.IsKeyboardFocusWithinChanged -= OnFocusWithinChanged;
        }

        private void OnFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue) Activate();
        }

        /// <summary>The registered views holding the keyboard focus become the active ones.</summary>
        private void Activate()
        {
            List<DependencyObject> focused = listeners.Keys
                .Where(d => d is UIElement && ((UIElement)d).IsKeyboardFocusWithin)
                .ToList();
            if (focused.Count == 0) return;
            foreach (DependencyObject element in active.Except(focused).ToList())
            {
                active.Remove(element);
                Notify(element, false);
            }
            foreach (DependencyObject element in focused.Except(active).ToList())
            {
                active.Add(element);
                Notify(element, true);
            }
        }

        private void Notify(DependencyObject element, bool isActive)
        {
            ActivationChangedEventHandler handler;
            if (listeners.TryGetValue(element, out handler)) handler(element, new ActivationChangedEventArgs(isActive));
        }
    }
}
