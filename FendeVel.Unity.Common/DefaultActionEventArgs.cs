using System;
using System.Collections;

namespace FendeVel.Unity.Common
{
    /// <summary>
    /// Asks for the default action (open, usually) on an item, or on the items selected when it was raised.
    /// </summary>
    public class DefaultActionEventArgs : EventArgs
    {
        public DefaultActionEventArgs(object item)
        {
            Item = item;
        }

        public DefaultActionEventArgs(IList items)
        {
            Items = items;
            if (items != null && items.Count > 0) Item = items[0];
        }

        public object Item { get; private set; }

        public IList Items { get; private set; }
    }
}
