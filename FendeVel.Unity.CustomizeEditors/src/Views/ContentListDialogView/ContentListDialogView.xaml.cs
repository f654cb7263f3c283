/*
 * Holds the list dialog's content; the presenter hands itself in through the write-only Model
 * property, which becomes the control's DataContext for bindings.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.ContentListDialogView
{
  /// <summary>
  /// Interaction logic for ContentListDialogView.xaml
  /// </summary>
  public partial class ContentListDialogView : UserControl, IContentListDialogView
  {
    public ContentListDialogView()
    {
      InitializeComponent();
    }

    public object Model
    {
      set { DataContext = value; }
    }
  }
}
