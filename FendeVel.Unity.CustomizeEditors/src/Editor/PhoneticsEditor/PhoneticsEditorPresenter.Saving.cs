namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsEditor
{
    using System;
    using FendeVel.Unity.Common.Objects;

    /// <summary>
    /// The rest of PhoneticsEditorPresenter: like the chop-table editor, this in-app library editor neither saves
    /// nor stamps a modifier (library files are edited in their external editors).
    /// </summary>
    public partial class PhoneticsEditorPresenter
    {
        protected override bool Save(IEntity entity)
        {
            // Library files are saved by their external editors, not through this editor.
            throw new NotSupportedException();
        }

        protected override void SetModifier(string modifier)
        {
            throw new NotSupportedException();
        }

        protected override string GetModifier()
        {
            throw new NotSupportedException();
        }
    }
}
