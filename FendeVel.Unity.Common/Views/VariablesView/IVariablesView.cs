/*
 * The contract between a variables presenter and its grid view. The presenter sets Model as the
 * binding source and switches columns, the hint and the actions on or off. It listens for
 * selection, Delete and rename-key events. ScrollToItem and FocusItem let it bring a given
 * variable into view and select it.
 */
using System;
using System.Collections;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Views.VariablesView
{
    /// <summary>
    /// A list of name/value variables, with the columns and actions its presenter turns on.
    /// </summary>
    public interface IVariablesView
    {
        object Model { get; set; }
        IList SelectedItems { get; }
        bool IsEditable { get; set; }
        bool IsHintVisible { get; set; }
        bool IsValueReadOnly { get; set; }
        bool IsValueVisible { get; set; }
        bool IsDescriptionVisible { get; set; }
        bool IsExternalUseVisible { get; set; }
        bool IsDeleteVisible { get; set; }
        bool IsClearVisible { get; set; }
        bool IsToolbarVisible { get; set; }
        event SelectionEventHandler SelectionChanged;
        event EventHandler<KeyEventArgs> DeleteKeyDown;
        /// <summary>
        /// VariablesView raises this for F2.
        /// </summary>
        event EventHandler<KeyEventArgs> RenameKeyDown;
        void ScrollToItem(object item);
        void FocusItem(object item);
    }
}
