/*
 * Undo steps for the entry editor; each keeps the EntriesPM it changes and the data of the
 * original call. An update replays the same Hashtable in either direction. Deleting and adding
 * undo each other by calling the opposite *Real method with fresh EntryPM copies, which EntriesPM
 * matches to its rows by Data and Standard.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
using System.Collections.Generic;

using FendeVel.Unity.Common.Undo;

public class UpdateEntriesUndoable : AbstractUndoable
{
    private EntriesPM entriesPM;
    private System.Collections.Hashtable updateList;

    public UpdateEntriesUndoable(System.Collections.Hashtable updateList, EntriesPM entriesPM)
    {
        this.updateList = updateList;
        this.entriesPM = entriesPM;
    }

    public override void Redo()
    {
        entriesPM.UpdateEntriesReal(updateList, true);
    }

    public override void Undo()
    {
        // False swaps key and value, so each target is changed back to its original.
        entriesPM.UpdateEntriesReal(updateList, false);
    }
}

public class DeleteEntriesUndoable : AbstractUndoable
{
    private EntriesPM entriesPM;
    private IList<EntryPM> listSE;

    public DeleteEntriesUndoable(IList<EntryPM> listSE, EntriesPM entriesPM)
    {
        this.listSE = listSE;
        this.entriesPM = entriesPM;
    }

    public override void Redo()
    {
        entriesPM.DeleteEntriesReal(listSE);
    }

    public override void Undo()
    {
        // Restored entries go through AddEntriesReal, so they come back dirty and are checked
        // against existing Data.
        IList<EntryPM> listRestoredSE = new List<EntryPM>();
        foreach (EntryPM se in listSE)
        {
            listRestoredSE.Add(new EntryPM(se.Data, se.Standard, se.Comments));
        }
        entriesPM.AddEntriesReal(listRestoredSE);
    }
}

public class AddEntriesUndoable : AbstractUndoable
{
    private EntriesPM entriesPM;
    private IList<EntryPM> listEntry;

    public AddEntriesUndoable(IList<EntryPM> listEntry, EntriesPM entriesPM)
    {
        this.listEntry = listEntry;
        this.entriesPM = entriesPM;
    }

    public override void Redo()
    {
        // Runs the whole add again, including the duplicate check.
        entriesPM.AddEntriesReal(listEntry);
    }

    public override void Undo()
    {
        IList<EntryPM> listRestoredSE = new List<EntryPM>();
        foreach(EntryPM se in listEntry)
        {
            listRestoredSE.Add(new EntryPM(se.Data, se.Standard, se.Comments));
        }
        // Each copy is found in the grid through EntryPM.Equals.
        entriesPM.DeleteEntriesReal(listRestoredSE);
    }
}

}
