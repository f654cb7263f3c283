/*
 * Keeps a flat ObservableCollection of EntryPM rows for a grid and mirrors it into an
 * EntriesTreePM that groups the rows by standard. Data is loaded through the Entries setter. User
 * edits go through the *Operate methods, which call the matching *Real method and record an undo
 * step only when that call reports success; the undo steps call the *Real methods directly. Adds
 * and removes on ListPM reach the tree through OnCollectionChanged, while in-place updates change
 * the tree by hand. Loaded entries that are later deleted or changed are gathered in
 * EntriesToBeDeleted, and rejected Data values are reported through EntriesDuplicated.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using Microsoft.Practices.Unity;

using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Undo;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;


    public class EntriesPM:INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Used only in the constructor to resolve the tree model.
    /// </summary>
    private IUnityContainer container;
    private IUndoManager mgrUndo;
    private ICustomizeIconService svcIcon;
    /// <summary>
    /// Last list assigned through Entries; everything else works from ListPM.
    /// </summary>
    private IList<StringPair> entries;

    public EntriesTreePM TreePM
    {
        get;
        private set;
    }

    public delegate void EntriesCollectionChangedEventHandler(IList<EntryPM> listDelete, IList<EntryPM> listInsert);
    /// <summary>
    /// Raised once per batch after ListPM has changed, as (null, added) for adds and (deleted,
    /// null) for deletes; it is invoked directly, so a subscriber must be attached before any add
    /// or delete runs.
    /// </summary>
    public event EntriesCollectionChangedEventHandler EntriesCollectionChanged;

    public delegate void EntriesContentChangedEventHandler(Hashtable listUpdate);
    /// <summary>
    /// Raised once per UpdateEntriesReal call, even when no pair was applied and the table is
    /// empty.
    /// </summary>
    public event EntriesContentChangedEventHandler EntriesContentChanged;

    // e.g. Mr. / Ms. standards have same data 
    public delegate void EntriesDuplicatedEventHandler(IList<string> listDuplicate, DependencyObject ownerView);
    /// <summary>
    /// Carries the rejected Data values; ownerView is null when raised from this class.
    /// </summary>
    public event EntriesDuplicatedEventHandler EntriesDuplicated;

    public EntriesPM(IUnityContainer container, IUndoManager mgrUndo, ICustomizeIconService svcIcon)
        : base()
    {
        this.container = container;
        this.mgrUndo = mgrUndo;

        this.svcIcon = svcIcon;

        // The tree has no ListPM until Entries is assigned.
        TreePM = container.Resolve<EntriesTreePM>();

        ListPM = new ObservableCollection<EntryPM>();
        Standards = new ObservableCollection<String>();
        EntriesToBeDeleted = new List<StringPair>();
    }

    /// <summary>
    /// Holds (Data, Standard) of entries loaded through Entries, which start with IsDirty false,
    /// that were then deleted or changed; added or already edited entries are dirty and are not
    /// recorded.
    /// </summary>
    public IList<StringPair> EntriesToBeDeleted;

    public IList<StringPair> Entries
    {
        set
        {
            entries = value;
            // On a later assignment the handler is still attached, so Clear raises a reset (only
            // Standards is rebuilt) and each Add below also reaches TreePM.AddEntries before the
            // tree is rebuilt.
            ListPM.Clear();
            foreach (StringPair PairOneEntry in entries)
            {
                // Every row gets the fixed comment text, the shared Standards collection and
                // IsDirty false.
                EntryPM NewEntry = new EntryPM(PairOneEntry.Value1, PairOneEntry.Value2, "fetch from comments svc", Standards);
                ListPM.Add(NewEntry);
            }
            UpdateStandards();
            // Assigning ListPM makes the tree clear and reload its roots, one per distinct
            // standard.
            TreePM.ListPM = ListPM;
            // The handler is detached before being attached, so it stays attached only once.
            ListPM.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnCollectionChanged);
            ListPM.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);
            FirePropertyChanged("TreePM");
            FirePropertyChanged("ListPM");
        }
    }

    public ObservableCollection<String> Standards { get; private set; }
    public ObservableCollection<EntryPM> ListPM { get; private set; }
    public String LastEnteredValue2 { get; set; }

    private bool isShowComments = false;
    
    public bool IsShowComments 
    {
        get
        {
            return isShowComments;
        }
        set
        {
            this.isShowComments = value;
            this.FirePropertyChanged("IsShowComments");
        }
    }

    /// <summary>
    /// Add to Grid View
    /// </summary>
    /// <param name="entities"></param>
    /// <returns></returns>
    public bool AddEntriesReal(IList<EntryPM> entities)
    {
        // Duplicates are checked by Data only against ListPM as it stood before this call, so two
        // new inputs sharing Data are both added; accepted inputs are copied, so the caller's
        // objects never enter ListPM.
        IList<string> listDuplicate = new List<string>();

        IList<EntryPM> listSE = new List<EntryPM>();
        foreach (EntryPM se in entities)
        {
            if (IsExistSameData(se.Data))
            {
                listDuplicate.Add(se.Data);
            }
            else
            {
                EntryPM schemeEntry = new EntryPM(se.Data, se.Standard, se.Comments);
                listSE.Add(schemeEntry);
            }
        }
        AddEntryReal(listSE);

        if (listDuplicate.Count > 0)
        {
            FireEntriesDuplicated(listDuplicate, null);
        }

        // True when at least one entry was added: 3 inputs with 2 duplicates give true, and an
        // empty input gives false but still raises EntriesCollectionChanged with an empty list.
        return listSE.Count > 0;
    }

    public bool DeleteEntriesReal(IList<EntryPM> listSE)
    {
        int indexToBeDelete = 0;
        foreach (EntryPM se in listSE) // Delete one by one.
        {
            // IndexOf matches through EntryPM.Equals on Data and Standard, so a newly built
            // EntryPM with the same pair finds the row; the tree delete and the undo steps rely on
            // this.
            indexToBeDelete = ListPM.IndexOf(se);
            if (!ListPM[indexToBeDelete].IsDirty)
            {
                EntriesToBeDeleted.Add(new StringPair(se.Data, se.Standard));
            }
            // RemoveAt raises CollectionChanged, so the tree leaf and Standards are updated for
            // each entry.
            ListPM.RemoveAt(indexToBeDelete);
        }
        EntriesCollectionChanged(listSE, null);

        // Always true, so a grid delete always records an undo step.
        return true;
    }

    public bool UpdateEntriesReal(Hashtable updateList, bool isLeft2Right)
    {
        IList<string> listDuplicate = new List<string>();
        Hashtable spareUpdateList = new Hashtable();
        foreach(DictionaryEntry pairToBeUpdated in updateList)
        {
            // True applies key to value (do and redo); false applies value to key, which undoes
            // the update.
            EntryPM currentEntry = isLeft2Right?(EntryPM)pairToBeUpdated.Key:(EntryPM)pairToBeUpdated.Value;
            EntryPM entryToBeUpdated = isLeft2Right?(EntryPM)pairToBeUpdated.Value:(EntryPM)pairToBeUpdated.Key;
            if (!UpdateEntryReal(currentEntry, entryToBeUpdated))
            {
                listDuplicate.Add(entryToBeUpdated.Data);
                continue;
            }
            // Only pairs that were applied are passed on in the content change notice.
            spareUpdateList.Add(currentEntry, entryToBeUpdated);
        }

        if (listDuplicate.Count > 0)
        {
            FireEntriesDuplicated(listDuplicate, null);
        }

        EntriesContentChanged(spareUpdateList);
        // True when any pair was applied: 3 pairs with 1 duplicate give 1 < 3, all 3 duplicates
        // give 3 < 3, which is false, and an empty table gives false.
        return listDuplicate.Count < updateList.Count;
    }

    public void FireEntriesDuplicated(IList<string> listDuplicate, DependencyObject ownerView)
    {
        EntriesDuplicated(listDuplicate, ownerView);
    }

    /// <summary>
    /// Add New Entry
    /// </summary>
    /// <param name="entities"></param>
    public bool AddEntriesOperate(IList<EntryPM> entities)
    {
        bool res = AddEntriesReal(entities);
        if (res)
        {
            // The undo step keeps the caller's list, including entries rejected as duplicates.
            mgrUndo.AddUndoable(new AddEntriesUndoable(entities, this));
        }
        return res;
    }

    public bool UpdateEntriesOperator(Hashtable updateList)
    {
        if (UpdateEntriesReal(updateList, true))
        {
            // The whole table is stored, so undo and redo replay every pair.
            mgrUndo.AddUndoable(new UpdateEntriesUndoable(updateList, this));
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool DeleteEntriesByGridOperate(IList<EntryPM> listSE)
    {
        if (DeleteEntriesReal(listSE))
        {
            mgrUndo.AddUndoable(new DeleteEntriesUndoable(listSE, this));
            return true;
        }
        return false;
    }

    public bool DeleteEntriesByTreeOperate(SchemeEntryTreeViewItemPM tvi)
    {
        IList<EntryPM> entities = new List<EntryPM>();

        // A node without a parent is a standard and all its children are deleted; otherwise the
        // node is one entry under its parent's standard.
        if (tvi.Parent == null)  // RootItem
        {
            // A first child named _dummy is treated as children not yet loaded, so the node is
            // expanded before its children are read.
            if(tvi.Children[0].Name.Equals("_dummy"))
            {
                tvi.ExpandAndWait();
            }
            foreach (SchemeEntryTreeViewItemPM child in tvi.Children)
            {
                // Comments are looked up so that undoing this delete restores them.
                entities.Add(new EntryPM(child.Name, tvi.Name, this.GetCurrentComments(child.Name, tvi.Name))); // "standard" is tvi.Name
            }
            
        }
        else // LeafItem
        {
            entities.Add(new EntryPM(tvi.Name, tvi.Parent.Name, this.GetCurrentComments(tvi.Name, tvi.Parent.Name))); // "standard" is tvi.Parent.Name
        }

        return DeleteEntriesByGridOperate(entities);
    }

    public Boolean IsExistSameData(string NewData)
    {
        // Compares Data only, so a value under any standard counts as existing.
        foreach (EntryPM pm in ListPM)
        {
            if(pm.Data == NewData)
            {
                return true;
            }
        }
        return false;
    }

    public string GetCurrentComments(string data, string standard)
    {
        // Returns the first matching row's comments, or an empty string when there is no match or
        // the comments are null or empty.
        string com = ListPM.Where(Entry => Entry.Data == data && Entry.Standard == standard).Select(Entry => Entry.Comments)
                            .FirstOrDefault();
        if (String.IsNullOrEmpty(com))
        {
            com = "";
        }
        return com;
    }

    #region Private Helper Methods

    private void AddEntryReal(IList<EntryPM> listSE)
    {
        // Each Add raises CollectionChanged, which updates the tree and Standards per entry;
        // IsDirty true keeps later deletes or changes of these rows out of EntriesToBeDeleted.
        foreach (EntryPM pm in listSE)
        {
            pm.IsDirty = true;
            ListPM.Add(pm);
        }
        EntriesCollectionChanged(null, listSE);
    }

    // If have and insert Data value same to the data exist, return false
    private bool UpdateEntryReal(EntryPM oldEntry, EntryPM newEntry)
    {
        // An unchanged Data passes even though it exists: renaming a to b fails if b exists, but
        // changing only the standard or comments of a succeeds.
        if (oldEntry.Data != newEntry.Data && IsExistSameData(newEntry.Data))
        {
            return false;
        }

        // Update ListPM
        foreach(EntryPM pm in ListPM)
        {
            // Matching rows are changed in place, which raises no CollectionChanged, so the tree
            // is updated by hand below.
            if(pm.Data == oldEntry.Data && pm.Standard == oldEntry.Standard)
            {
                // The original pair is recorded only on the first change of a loaded row.
                if (!pm.IsDirty)
                {
                    EntriesToBeDeleted.Add(new StringPair(pm.Data, pm.Standard));
                }
                pm.IsDirty = true;

                // If Standard also change, it will be add to the new standard.
                SchemeEntryTreeViewItemPM tvi = this.FindItemInTree(oldEntry.Standard);
                // The old standard's node is expanded while the row still holds its old values.
                if (tvi.Children[0].Name.Equals("_dummy"))
                {
                    tvi.ExpandAndWait();
                }

                pm.Data = newEntry.Data;
                pm.Standard = newEntry.Standard;
                pm.Comments = newEntry.Comments;
            }
        }

        // Update TreePM
        SchemeEntryTreeViewItemPM oldLeaf = this.FindItemInTree(oldEntry.Data, oldEntry.Standard);
        TreePM.RemoveAChild(oldLeaf.Name, oldLeaf.Parent.Name);
        IList<EntryPM> newEntryList = new List<EntryPM>();
        newEntryList.Add(new EntryPM(newEntry.Data, newEntry.Standard, newEntry.Comments));
        TreePM.AddEntries(newEntryList);

        return true;
    }

    private SchemeEntryTreeViewItemPM FindItemInTree(string oldData, string oldStandard)
    {
        return TreePM.FindItemInTree(oldData, oldStandard);
    }

    private SchemeEntryTreeViewItemPM FindItemInTree(string oldStandard)
    {
        return TreePM.FindItemInTree(oldStandard);
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Adds go to TreePM.AddEntries and removes to TreePM.RemoveEntries; a reset from Clear
        // carries neither list and only rebuilds Standards, and an event carrying both lists
        // passes only its new items to the tree.
        IList<EntryPM> entities = new List<EntryPM>();

        if (e.NewItems != null)
        {
            foreach (EntryPM newItem in e.NewItems)
            {
                entities.Add(newItem);
            }
            TreePM.AddEntries(entities);
        }
        else if (e.OldItems != null)
        {
            foreach (EntryPM oldItem in e.OldItems)
            {
                entities.Add(oldItem);
            }
            TreePM.RemoveEntries(entities);
        }
        UpdateStandards();
    }

    /// <summary>
    /// Get Standards from Grid View
    /// </summary>
    private void UpdateStandards()
    {
        // Rebuilt on each call: the two fixed choices first, then the distinct standards sorted,
        // e.g. B, A, B give the fixed choices, A, B.
        Standards.Clear();
        var standards = ListPM.OrderBy(item => item.Standard).Select(item => item.Standard).Distinct();
        Standards.Add("% (do not change data)");
        Standards.Add("//Remove (remove value from data)");
        foreach (var standard in standards)
        {
            Standards.Add(standard);
        }
    }

    #endregion

    public event PropertyChangedEventHandler PropertyChanged;

    void FirePropertyChanged(string propName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }

    public void Dispose()
    {
        // Removes the attached handler; Entries keeps at most one attachment.
        this.ListPM.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnCollectionChanged);
    }
}

}
