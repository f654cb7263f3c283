/*
 * Presents a fixed-size list dialog. The constructor makes this presenter the injected view's
 * model, shows the view as the dialog content, sizes the dialog at 350 by 250 and sets its title.
 * It also builds Export and Print commands whose text, icon and tooltip come from the shared
 * ICommands set. The list's description and lines are held in ListDesc and ListContents.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Views.AbstractDialog;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.ContentListDialogView
{
  public class ContentListDialogPresenter : AbstractDialogPresenter
  {
    private readonly IUnityContainer container;
    private readonly IContentListDialogView view;

    private string listDesc;
    private IList<string> listContents;

    public VisualCommand Export { get; private set; }
    public VisualCommand Print { get; private set; }

    public string ListDesc
    {
      get { return listDesc; }
      set { listDesc = value; }
    }

    public IList<string> ListContents
    {
      get { return listContents; }
      set { listContents = value; }
    }

    public ContentListDialogPresenter(
      IUnityContainer container,
      IContentListDialogView view,
      ICommands commands
      )
      : base(container)
    {
      this.container = container;
      this.view = view;
      // Commands are created before view.Model is set, so they already exist when the view first
      // reads this presenter through its data context.
      InitCommands(commands);
      this.view.Model = this;
      Width = 350;
      Height = 250;
      Content = this.view;
      Title = "List Contents";
    }

    private void InitCommands(ICommands commands)
    {
      Export = new VisualCommand(ExecuteExport, commands.Export.Text, commands.Export.Icon, commands.Export.ToolTip);
      Export.IsEnabled = true;
      Print = new VisualCommand(ExecutePrint, commands.Print.Text, commands.Print.Icon, commands.Print.ToolTip);
      Print.IsEnabled = true;
    }

    private void ExecuteExport()
    {
    }

    private void ExecutePrint()
    {
    }
  }
}
