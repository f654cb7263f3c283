/*
 * Selection-providing notes view that receives write-only commands and model, exposes its selected
 * items and raises a row double-click event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FendeVel.Unity.Common;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.NotesView
{
    public interface INotesView : ISelectionProvider
    {
        object Commands { set; }
        object Model { set; }
        IList SelectedItems { get; }
        event EventHandler DoubleClickOnRow;
    }
}
