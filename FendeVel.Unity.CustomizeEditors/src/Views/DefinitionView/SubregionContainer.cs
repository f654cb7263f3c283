/*
 * Frame view that shows a visual inside an existing region instead of a separate window. Show adds
 * the visual's view to that region and activates it, and Close deactivates and removes it; both do
 * nothing when the region or Visual is null.
 */
using FendeVel.Unity.Common.Visuals;
using Microsoft.Practices.Composite.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
  public class SubregionContainer : IVisualFrameView
  {
    #region private fields
    private IRegion region;
    #endregion

    #region constructor
    public SubregionContainer(IRegion region)
    {
      this.region = region;
    }
    #endregion

    #region IVisualFrameView implementation
    #region properties
    public IVisualPresenter Visual { get; set; }
    #endregion properties

    #region methods
    public void Show()
    {
      if (region != null && Visual != null)
      {
        region.Add(Visual.View);
        region.Activate(Visual.View);
      }
    }

    /// <summary>
    /// Reports success without touching the region; activation happens in Show.
    /// </summary>
    public bool Activate()
    {
      return (true);
    }

    public void Close()
    {
      if (region != null && Visual != null)
      {
        region.Deactivate(Visual.View);
        region.Remove(Visual.View);
      }
    }
    #endregion methods

    /// <summary>
    /// Occurs when the frame view is about to close.
    /// </summary>
    public event CancelEventHandler Closing;

    /// <summary>
    /// Occurs after the frame view has been closed.
    /// </summary>
    public event EventHandler Closed;
    #endregion IVisualFrameView implementation
  }
}
