/*
 * Toolbar code-behind that binds a zoom slider to the model. Given a list of open-file commands,
 * it shows either a single open button or a drop-down button whose menus hold one bound item per
 * command.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Framework.Commands;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
  /// <summary>
  /// Interaction logic for PFDToolBar.xaml
  /// </summary>
  public partial class PFDToolBar : ToolBar
  {
    private Style boundMenuStyle;

    public PFDToolBar()
    {
      InitializeComponent();
      // FindResource throws when the key is missing, so the application resources must define this
      // style before the toolbar is built.
      this.boundMenuStyle = Application.Current.FindResource("BoundMenuItemStyle") as Style;
    }

    public new object Model
    {
      set
      {
        this.zoomSlider.DataContext = value;
      }
    }

    public IList<IVisualCommand> OpenQKBFileCommands
    {
      set
      {
        // Both menus are emptied first, so a short list leaves no stale items; with null the
        // button visibility is left as it was.
        this.OpenSubMenuContextMenu.Items.Clear();
        this.OpenFileMenuItem.Items.Clear();

        if (value != null)
        {
          if (value.Count > 1)
          {
            this.openQKBFileButton.Visibility = Visibility.Collapsed;
            this.openQKBFileDropButton.Visibility = Visibility.Visible;

            foreach (var item in value)
            {
              // Two separate MenuItem instances are built per command because a WPF element can
              // have only one parent.
              this.OpenSubMenuContextMenu.Items.Add(PopulateMenuItem(item));
              this.OpenFileMenuItem.Items.Add(PopulateMenuItem(item));
            }
          }
          else
          {
            this.openQKBFileButton.Visibility = Visibility.Visible;
            this.openQKBFileDropButton.Visibility = Visibility.Collapsed;
          }
        }
      }
    }

    private MenuItem PopulateMenuItem(IVisualCommand command)
    {
      var item = new MenuItem();
      item.Style = this.boundMenuStyle;
      item.DataContext = command;

      return item;
    }
  }
}
