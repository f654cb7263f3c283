namespace FendeVel.Unity.CustomizeEditors.Editor.SchemeEditor
{
    using System;
    using FendeVel.Unity.Common.Objects;

    /// <summary>
    /// The rest of SchemeEditorPresenter: like the chop-table editor, this in-app library editor neither saves
    /// nor stamps a modifier (library files are edited in their external editors).
    /// </summary>
    public partial class SchemeEditorPresenter
    {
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
