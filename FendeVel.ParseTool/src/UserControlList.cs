using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Keeps the pages of the parse wizard in the order they were added; every page must also
    /// implement IPropertyPage.
    /// </summary>
    public class UserControlList : ICollection<UserControl>
    {
        private List<UserControl> controls;

        /// <summary>
        /// Constructor
        /// </summary>
        public UserControlList()
        {
            controls = new List<UserControl>();
        }

        /// <summary>
        /// Read-only indexer; an out-of-range index throws ArgumentException here, where
        /// List&lt;T&gt; would throw ArgumentOutOfRangeException.
        /// </summary>
        public UserControl this[int index]
        {
            get
            {
                if (index < 0 || index >= controls.Count)
                {
                    throw new System.ArgumentException("Invalid array index");
                }

                return controls[index];
            }
        }

        #region ICollection<UserControl> Members

        /// <summary>
        /// Add a UserControl to the list
        /// </summary>
        /// <param name="item">UserControl to add to list</param>
        public void Add(UserControl item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("Item is null");
            }

            // Callers can rely on each page in the list being an IPropertyPage, because Add is the
            // only way to put a page in.
            if (item is IPropertyPage == false)
            {
                throw new System.ArgumentException("Item must implement the IPropertyPage interface");
            }

            // Special formatting for parse wizard pages
            item.Location = new Point(0, 0);
            // Names follow the position in the list and start at 1: the third page added is
            // "wizPage3". Removing a page does not rename the others, so after a removal a name
            // can repeat.
            item.Name = string.Format("wizPage{0}", controls.Count + 1);
            // Fill docking sizes the page to its host, so the Location set above only matters
            // until the page is docked.
            item.Dock = DockStyle.Fill;
            item.TabIndex = 0;

            controls.Add(item);
        }

        /// <summary>
        /// Remove all UserControls from the list
        /// </summary>
        public void Clear()
        {
            controls.Clear();
        }

        /// <summary>
        /// Check to see if the list contains the specified UserControl
        /// </summary>
        /// <param name="item">The UserControl to check for</param>
        /// <returns>true if found, false if not</returns>
        public bool Contains(UserControl item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("Item is null");
            }

            return controls.Contains(item);
        }

        public void CopyTo(UserControl[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new System.ArgumentNullException("Destination array is null");
            }

            if (arrayIndex < 0)
            {
                throw new System.ArgumentOutOfRangeException("Invalid array index");
            }

            if (array.Rank > 1)
            {
                throw new System.ArgumentException("Destination array is multidimensional");
            }

            // An empty list with arrayIndex 0 also throws here, so copying zero pages fails
            // instead of doing nothing.
            if (arrayIndex >= controls.Count)
            {
                throw new System.ArgumentException("Invalid array index");
            }

            // Example: 3 pages into an array of length 4 at index 2 leaves room for only 2, so
            // this throws.
            if (controls.Count > (array.Length - arrayIndex))
            {
                throw new System.ArgumentException("Destination array is too small");
            }

            controls.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Get the number of items in the list
        /// </summary>
        public int Count
        {
            get { return controls.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Remove the specified UserControl from the list
        /// </summary>
        /// <param name="item">The UserControl to remove</param>
        /// <returns>true if control was removed, false if not</returns>
        public bool Remove(UserControl item)
        {
            if (controls == null)
            {
                throw new System.ArgumentNullException("Item is null");
            }

            return controls.Remove(item);
        }

        #endregion

        #region IEnumerable<UserControl> Members

        /// <summary>
        /// Get the list enumerator
        /// </summary>
        /// <returns>UserControl enumerator</returns>
        public IEnumerator<UserControl> GetEnumerator()
        {
            // The enumerator reads Count again on each step and does not take a snapshot. Adding
            // or removing pages while enumerating does not throw, but it can skip or repeat pages.
            for (int i = 0; i < controls.Count; i++)
            {
                yield return controls[i];
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Get the list enumerator
        /// </summary>
        /// <returns>UserControl enumerator</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < controls.Count; i++)
            {
                yield return controls[i];
            }
        }

        #endregion
    }
}
