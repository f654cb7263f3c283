/*
 * Groups EntryPM rows by Standard into a tree whose roots are standards and whose children are
 * entries. The roots are rebuilt whenever ListPM is assigned; after that, EntriesPM keeps the tree
 * in step through AddEntries, RemoveEntries and RemoveAChild. A first child named _dummy is
 * treated as children not yet loaded, and ExpandAndWait is called before children are read or
 * added. Name validation always passes, and a rename is forwarded to TreeNodeTextChanged.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Microsoft.Practices.Unity;

using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Objects;

using FendeVel.Unity.CustomizeEditors.Services;

public class EntriesTreePM : AbstractTreeViewPM
{
    private ICustomizeIconService svcIcon;

    private ObservableCollection<EntryPM> listPM;
    public ObservableCollection<EntryPM> ListPM
    {
        get
        {
            return listPM;
        }
        set
        {
            // Assigning clears every root and reloads the roots from the new list.
            listPM = value;                       
            RootItems.Clear();
            LoadRootItems();
        }
    }

    // Cell edit end.
    public delegate bool RenameEventHandler(object objectToRename, string newName, out string reasonFailed);
    /// <summary>
    /// Raised by Rename; its handler decides whether the rename succeeds.
    /// </summary>
    public event RenameEventHandler TreeNodeTextChanged;

    public EntriesTreePM(IUnityContainer container, ICustomizeIconService svcIcon)
        : base()
    {
        // The container argument is not kept.
        this.svcIcon = svcIcon;
    }

    protected override void LoadRootItems()
    {
        // One root per standard, in order of first appearance, collapsed and unchecked.
        foreach (string standard in listPM.Select(schemeEntry => schemeEntry.Standard).Distinct())
        {
            RootItems.Add(new SchemeEntryTreeViewItemPM(svcIcon, standard, this, null)
            {
                IsChecked = false,
                IsExpanded = false
            });
        }
    }

    internal void ExpandAll()
    {
        // Only root nodes change.
        foreach (var tvi in RootItems)
        {
            ((SchemeEntryTreeViewItemPM)tvi).IsExpanded = true;
        }
    }

    internal void CollapseAll()        
    {
        foreach (var tvi in RootItems)
        {
            ((SchemeEntryTreeViewItemPM)tvi).IsExpanded = false;
        }
    }

    internal void AddEntries(IList<EntryPM> listSE)
    {
        // Collect all Standards
        IEnumerable<string> listAllStandard = listSE.Select(schemeEntry => schemeEntry.Standard).Distinct();
        // Collect values for each Standard
        Dictionary<string, IList<EntryPM>> entries = new Dictionary<string, IList<EntryPM>>();
        // Groups by standard, e.g. (a,S1), (b,S1), (c,S2) give S1 -> [a, b] and S2 -> [c].
        foreach (string OneStandard in listAllStandard)
        {
            IList<EntryPM> listSENewAdd = listSE.Where(schemeEntry => schemeEntry.Standard == OneStandard).ToList();
            entries.Add(OneStandard, listSENewAdd);
        }
        // Insert into Tree
        foreach (string oneStandard in listAllStandard)
        {
            SchemeEntryTreeViewItemPM tviStandard = FindItemInTree(oneStandard);
            if (tviStandard != null)
            {
                // A node with placeholder children is only expanded and gets no children here; a
                // loaded node gets one child per new entry.
                if (tviStandard.Children[0].Name.Equals("_dummy"))
                {
                    tviStandard.ExpandAndWait();
                }
                else
                {
                    foreach (EntryPM newSE in entries[oneStandard])
                    {
                        tviStandard.Children.Add(tviStandard.pubCreateChildPM(newSE));
                    }
                }
            }
            else
            {
                // A standard missing from the tree gets a new root, which is expanded at once.
                tviStandard = new SchemeEntryTreeViewItemPM(svcIcon, oneStandard, this, null) { IsChecked = false, IsExpanded = false };
                RootItems.Add(tviStandard);
                tviStandard.ExpandAndWait();
            }

            // Every standard touched ends up expanded.
            tviStandard.IsExpanded = true;
        }
    }

    private void RemoveAChild(SchemeEntryTreeViewItemPM tvi)
    {
        // A leaf is removed from its parent, and the parent leaves the roots once it is empty; a
        // root is removed directly, and the Contains checks make a repeated removal do nothing.
        if (tvi.Parent != null)
        {
            if (tvi.Parent.Children.Contains(tvi))
            {
                tvi.Parent.Children.Remove(tvi);
            }

            if (tvi.Parent.Children.Count == 0 && RootItems.Contains(tvi.Parent))
            {
                RootItems.Remove(tvi.Parent);
            }
        }
        else
        {
            if (RootItems.Contains(tvi))
            {
                RootItems.Remove(tvi);
            }
        }
    }

    internal void RemoveEntries(IList<EntryPM> entities)
    {
        foreach (EntryPM item in entities)
        {
            RemoveAChild(item.Data, item.Standard);
        }
    }

    public void RemoveAChild(string value1, string value2)
    {
        IList<ITreeViewItemPM> toBeDelete = new List<ITreeViewItemPM>();
        // Falls back to the standard node when no leaf is found; the node is removed only if it
        // has no children, so a standard with entries left stays.
        SchemeEntryTreeViewItemPM tviLeaf = this.FindItemInTree(value1, value2);

        if (tviLeaf == null)
        {
            tviLeaf = this.FindItemInTree(value2);
        }

        if (tviLeaf.Children.Count <= 0)
        {
            toBeDelete.Add(tviLeaf);
        }

        foreach (SchemeEntryTreeViewItemPM tviRoot in toBeDelete)
        {
            RemoveAChild(tviRoot);
        }
    }

    public SchemeEntryTreeViewItemPM FindItemInTree(string Standard)
    {
        // Null when no root has this name; SingleOrDefault throws if two roots share it.
        return RootItems.SingleOrDefault(item => item.Name == Standard) as SchemeEntryTreeViewItemPM;
    }

    public SchemeEntryTreeViewItemPM FindItemInTree(string Data, string Standard)
    {
        SchemeEntryTreeViewItemPM tviStandard = null;
        SchemeEntryTreeViewItemPM Leaf = null;
        if ((tviStandard = FindItemInTree(Standard)) != null)
        {
            // Placeholder children are loaded so the search sees the real entries.
            if (tviStandard.Children[0].Name.Equals("_dummy"))
                tviStandard.ExpandAndWait();

            Leaf = tviStandard.Children.SingleOrDefault(item => item.Name == Data) as SchemeEntryTreeViewItemPM;
        }
        // Null when the standard or its entry is missing.
        return Leaf;
    }

    #region Simple Property Edit functionality
    public override bool IsNameValidSimple(object objectToRename, string newName, out string reasonInvalid)
    {
        // All checking by EntriesPM
        reasonInvalid = null;
        return true;
    }
    #endregion

    #region Complex Property Edit functionality
    
    public override bool IsNameValidComplex(object objectToRename, string newName, out string reasonInvalid)
    {
        // The simple check always passes, so this returns true too.
        if (!this.IsNameValidSimple(objectToRename, newName, out reasonInvalid))
        {
            return false;
        }
        reasonInvalid = null;
        return true;
    }

    public override bool Rename(object objectToRename, string newName, out string reasonFailed)
    {
        // The result comes from the last subscribed handler.
        return TreeNodeTextChanged(objectToRename, newName, out reasonFailed);
    }
    #endregion
}
}
