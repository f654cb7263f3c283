/*
 * Code-behind for the grid options view; its only logic hands the model to the XAML bindings.
 */
using System.Windows.Controls;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.GridOptionDialogView
{
  /// <summary>
  /// Interaction logic for GridOptionDialogView.xaml
  /// </summary>
  public partial class GridOptionDialogView : UserControl, IGridOptionDialogView, IVisualView
  {
    public GridOptionDialogView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Write-only: the model becomes the DataContext, so every binding in the view resolves against
    /// it.
    /// </summary>
    public new object Model
    {
      set
      {
        this.DataContext = value;
      }
    }
  }
}
