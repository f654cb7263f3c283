using System.Windows;

namespace FendeVel.Unity.Common.Controls
{
    /// <summary>What a list or tree supplies for dragging its items and dropping onto them.</summary>
    public interface IDragDropProvider<T>
    {
        /// <summary>The data carried when the item is dragged; null when it cannot be dragged.</summary>
        IDataObject GetDragData(T draggedItem);

        /// <summary>What dropping the data onto the target would do.</summary>
        DragDropEffects GetDropEffects(IDataObject dragData, T dropTarget);

        void Drop(IDataObject dragData, T dropTarget);

        /// <summary>Called on the source once a drag it started has ended.</summary>
        void DragComplete(IDataObject dragData);
    }
}
