/*
 * Adds target selection indexes to the confirm-before-apply property item contract.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public interface INeedConfirmSelectionPropertyItem : INeedConfirmPropertyItem
    {
        IList<int> TargetSelectIndexes { get; }
    }
}
