/*
 * The base for token mappings. It stores a token and copies the given children into a new
 * ObservableCollection, so later changes to the source list are not seen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public abstract class TokenMappingItem<T>
    {
        public string Token { get; private set; }

        public ObservableCollection<T> ChildrenItems { get; private set; }

        public TokenMappingItem(string token,IList<T> childrenItems)
        {
            this.Token      = token;
            this.ChildrenItems  = new ObservableCollection<T>();

            // A null childrenItems throws here, because it is enumerated without a check.
            foreach (T item in childrenItems)
            {
                this.ChildrenItems.Add(item);
            }
        }
    }
}
