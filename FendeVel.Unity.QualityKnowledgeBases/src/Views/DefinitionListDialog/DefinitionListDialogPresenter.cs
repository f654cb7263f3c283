namespace FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog
{
	using System.Collections.Generic;
	using System.Windows;

	using Microsoft.Practices.Unity;

	using FendeVel.Framework.Commands;
	using FendeVel.Unity.Common.Views.AbstractDialog;
	using FendeVel.Unity.QualityKnowledgeBases.Objects;

  /// <summary>
  /// Presenter class for the Use In dialog.
  /// </summary>
  public class DefinitionListDialogPresenter : AbstractDialogPresenter, IDefinitionListDialogPresenter
  {
    /// <summary>
    /// Only written once, in the constructor.
    /// </summary>
    private IDefinitionListDialogView view;

    #region IDefinitionListDialogPresenter Members

    /// <summary>
    /// Sets the items shown in the list.
    /// </summary>
    public IList<Usage> Items
    {
      // Write-only: the list is handed straight to the view's DataContext, so the grid binds to
      // this same collection object.
      set
      {
        this.view.Model = value;
      }
    }

    /// <summary>
    /// Sets the text shown above the list.
    /// </summary>
    public string Label
    {
      set
      {
        this.view.Label = value;
      }
    }

    /// <summary>
    /// Sets the text shown below the list.
    /// </summary>
    public string BottomLabel
    {
      set
      {
        this.view.BottomLabel = value;
      }
    }
    
    /// <summary>
    /// Sets the text of the OK button.
    /// </summary>
    public string OKText
    {
      // Assumes the base class created OK as a VisualCommand; the cast throws InvalidCastException
      // otherwise.
      set
      {
        ((VisualCommand)this.OK).Text = value;
      }
    }

    /// <summary>
    /// Sets the text of the Cancel button.
    /// </summary>
    public string CancelText
    {
      set
      {
        ((VisualCommand)this.Cancel).Text = value;
      }
    }
    #endregion
    #region Constructor
    /// <summary>
    /// Instantiates a new instance of the DefinitionListDialogPresenter class.
    /// </summary>
    /// <param name="container">IUnityContainer used to resolve dependencies.</param>
    /// <param name="view">Object reference to the associated view.</param>
    public DefinitionListDialogPresenter(IUnityContainer container, IDefinitionListDialogView view)
      : base(container)
    {
      // Every setter forwards straight to this view, so the view passed in must be the one shown
      // as Content; a different instance would receive the values without ever being displayed.
      this.view = view;

      this.Content = view;

      // Modal, so the caller waits until the user confirms or cancels the usage list.
      this.IsModal = true;

      // Override
      ((VisualCommand)this.Help).Visibility = Visibility.Collapsed;
      // Fixed starting size in device-independent units.
      this.Height = 300;
      this.Width = 300;
    }
    #endregion
  }
}
