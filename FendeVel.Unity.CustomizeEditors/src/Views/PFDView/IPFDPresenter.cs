/*
 * Disposable PFD presenter that receives a DefinitionPM model, holds a selection path and raises
 * node double-click events; CancelSelectedEventHandler passes CancelEventArgs, whose Cancel flag
 * handlers can set.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.CustomizeEditors.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    public delegate void CancelSelectedEventHandler(object o, CancelEventArgs e);
    public interface IPFDPresenter:IViewPresenter,IDisposable
    {
        DefinitionPM Model { set; }
        PFDSelectionPath SelectedPath { get; set; }
        event EventHandler NodeDoubleClicked;
    }
}
