/*
 * A field-selection view that takes a model, exposes the selected item, and raises load,
 * selection, filter and default-action events.
 */
using System;
using System.Windows;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectFields
{
    public interface ISelectFieldsView
    {
        object Model { get; set; }
        object SelectedItem { get; }

        event RoutedEventHandler Loaded;
        event SelectionEventHandler SelectionChanged;
        event EventHandler FilterClicked;
        event DefaultActionEventHandler DefaultAction;
    }
}
