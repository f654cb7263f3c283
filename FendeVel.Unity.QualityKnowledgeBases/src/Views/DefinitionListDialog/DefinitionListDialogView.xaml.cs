namespace FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog
{
	using System.Windows;

	using FendeVel.Unity.Common.Miscellaneous;

  /// <summary>
  /// Interaction logic for DefinitionListDialogView.xaml
  /// </summary>
  public partial class DefinitionListDialogView : IDefinitionListDialogView
  {
		#region Constructors
		public DefinitionListDialogView()
		{
			// Must run first, because grid is assigned by InitializeComponent.
			this.InitializeComponent();

			// Inform DataGrid that we are about to use System Date Format and Number format
			DataGridHelper.ApplySystemCulture(grid);
		}
		#endregion

		#region IDefinitionListDialogView Members

    public string Label
    {
      set
      {
        this.label.Text = value;
      }
    }

    public string BottomLabel
    {
      set
      {
        this.bottomLabel.Text = value;
        // The label starts Collapsed in XAML; a null or empty text keeps it hidden so the bottom
        // row takes no space.
        this.bottomLabel.Visibility = (string.IsNullOrEmpty(value) == false ? Visibility.Visible : Visibility.Collapsed);
      }
    }

    /// <summary>
    /// Sets the DataContext of this view.
    /// </summary>
    public object Model
    {
      set
      {
        // The grid binds ItemsSource to the DataContext itself, so the value must be enumerable
        // for rows to appear.
        this.DataContext = value;
      }
    }
    #endregion
  }
}
