/*
 * Declares the testing presenter and view contracts, plus the delegate that reports a finished
 * cell edit. The presenter exposes its test inputs, sensitivity and rule index read-only, and is
 * given the node and definition through setters. The view receives commands, model and child views
 * as objects and raises events around editing and deleting test values. It also offers calls to
 * start an edit on a row, scroll to an item and commit pending changes.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Microsoft.Practices.Composite.Regions;

    using FendeVel.Utilities;

    using FendeVel.Framework.Commands;

    using FendeVel.Unity.Common.Commands;
    using IVisualCommand = FendeVel.Framework.Commands.IVisualCommand;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.Common.Visuals;

    using FendeVel.Unity.CustomizeEditors.Logger;
    using FendeVel.Unity.CustomizeEditors.Parameters;
    using FendeVel.Unity.CustomizeEditors.PresentationModels;
    using FendeVel.Unity.CustomizeEditors.Resources;

    using DIALib;
    using FendeVel.Unity.CustomizeEditors.Objects;


    #region ITestingPresenter
    public interface ITestingPresenter : IViewPresenter, IVisualPresenter, INotifyPropertyChanged, IDisposable
    {
        IList<object> TestInputValues { get; }
        int Sensitivity{ get;}
        int RuleIndex { get; }
        INodeTestPM Node { set; }
        DefinitionPM DefinitionPM { set; }
        bool IsExistTestInputValues { get; }
    }
    #endregion

    #region ITestingView
    /// <summary>
    /// Handlers get a flag naming which table the edit belongs to, the row index, the binding path
    /// of the edited cell and the edited value as a string.
    /// </summary>
    public delegate void TestValueEditEndingEventHandler(bool isParsedTable, int rowIndex, string cellBindingPath, string editingValue);
  

    public interface ITestingView : IVisualView
    {
        object Commands { set; }
        IList<IVisualCommand> ImportCommnads { set;}

        object Model { set; }

        object ResultView { set;}

        

        /// <summary>
        /// Unlike most injected region managers in these views, this one can be read as well as
        /// set.
        /// </summary>
        IRegionManager RegionManager { get; set; }

        event EventHandler TestValueEditBegining;
        event TestValueEditEndingEventHandler TestValueEditEnding;
        event EventHandler TestingValueDeleting;

        void BeginEdit(int row);
        /// <summary>
        /// The isParsedtable flag plays the same role as isParsedTable in the edit delegate and
        /// selects which table the item is scrolled to.
        /// </summary>
        void ScrollToView(bool isParsedtable, object item);
        void CommitChange();
        bool IsAdding { get; set;}

        object ProgressBarView { set;}
        /// <summary>
        /// State flows one way on each flag: IsGenerating can only be set on the view, and
        /// IsEditing can only be read from it.
        /// </summary>
        bool IsGenerating { set;}
        bool IsEditing { get;}
        bool IsSelectedItemEmpty();
    }
    #endregion
}
