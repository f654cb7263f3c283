/*
 * Disposable definition presenter with bool-returning save, refresh and discard calls, dirty and
 * invalid-node state, getting and setting a modifier, a cover toggle and model unloading.
 */
using System;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
    public interface IDefinitionPresenter : IViewPresenter, IDisposable
    {
        bool Save();
        bool RefreshAll();
        bool Refresh();
        bool DiscardChanges();

        bool IsMultiDirty { get; set; }
        bool ExistNonUndoableChanged { get; set; }
        bool ExistInvalideNodes { get; }

        void DeleteAllInvalidNodes();
        void SetModifier(string modifier);
        string GetModifier();
        void Cover(bool isCover);
        void UnloadModel();
    }
}
