/*
 * Change-notifying notes presenter for an entity, with a count, a refresh call and a
 * bool-returning save.
 */
using System.ComponentModel;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.NotesView
{
    public interface INotesPresenter:IQKBEntityPresenter, INotifyPropertyChanged
    {
        int Count { get; }
        void Refresh();
        bool Save();
    }
}
