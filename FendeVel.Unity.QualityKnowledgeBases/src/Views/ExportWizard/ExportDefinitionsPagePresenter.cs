/*
 * Drives the wizard page where the user moves definitions from an available list into an export
 * list. When the user adds definitions, the page asks the project for their prerequisites and adds
 * them as implicit entries, hiding each added row from the available list. Removal rebuilds the
 * export list from the explicitly chosen entries, so implicit entries that no chosen definition
 * still needs drop out. The four add/remove commands get their enabled state through the command
 * manager's requery cycle, which this presenter triggers whenever either list changes. On finish,
 * only explicitly chosen definitions are marked in the project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;
using FendeVel.QKBDIME;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.FindPane2012;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Images;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard
{
    public class ExportDefinitionsPagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged, IQKBFileDetailsPresenter
  {
    public event PropertyChangedEventHandler PropertyChanged;
    void FirePropertyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    public UniqueObservableCollection<SelectExportDefPM> SelectedDefinitions { get; private set; }
    private DefTypeToQKBDIMETypeConverters _typeConverter;
    /// <summary>
    /// Menu command for one definition type; executing it switches the list model's current type to
    /// that type, and the text and tooltip come from the type's display name.
    /// </summary>
    private class GroupTypeCommand : IVisualCommand {
      private QKBDefinitionTypes type;
      private ExportDefinitionsListPM listPM;
      private bool isChecked;
      public GroupTypeCommand(QKBDefinitionTypes type, ExportDefinitionsListPM listPM) {
        this.type = type;
        this.listPM = listPM;
        Text = DefinitionsListPM.GetTypeName(type);
        ToolTip = "Group Definitions by " + Text;
        IsChecked = false;
      }
      public ImageSource Icon {
        get { return null; }
      }

      /// <summary>
      /// Raises PropertyChanged only on a real change, so setting the same value again does not
      /// notify bound controls.
      /// </summary>
      public bool IsChecked {
        get { return isChecked; }
        set {
          if (isChecked != value) {
            isChecked = value;
            if (PropertyChanged != null) {
              PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
            }
          }
        }
      }

      public System.Windows.Input.KeyGesture KeyGesture {
        get { return null; }
      }
      public string KeyGestureText {
        get { return null; }
      }
      public string Text {
        get;
        private set;
      }
      public string ToolTip {
        get;
        private set;
      }

      public Visibility Visibility {
        get { return Visibility.Visible; }
      }

      public bool CanExecute(object parameter) {
        return true;
      }
      public event System.EventHandler CanExecuteChanged;
      public void Execute(object parameter) {
        listPM.CurrentType = type;
      }
      public event PropertyChangedEventHandler PropertyChanged;
    }

    public Dictionary<QKBDefinitionTypes, IVisualCommand> TypeCommands { get; private set; }
    public Dictionary<IQKBDataType, IVisualCommand> DataTypeCommands { get; private set; }
    public Dictionary<IQKBLocale, IVisualCommand> LocaleCommands { get; private set; }
    public VisualCommand Find { get; private set; }
    public AddRemoveCommand AddDown { get; private set; }
    public AddRemoveCommand AddDownAll { get; private set; }
    public AddRemoveCommand RemoveUp { get; private set; }
    public AddRemoveCommand RemoveUpAll { get; private set; }
    private ExportDefinitionsPageView _view;
    private IQKBExportProjectParams _wizard;
    private IMessageBoxService _msgSvc;
    private IUnityContainer _container;
    private FendeVel.Unity.QualityKnowledgeBases.PresentationModels.ExportDefinitionsListPM _listPM;
    private Microsoft.Practices.Composite.Events.IEventAggregator _aggregator;
    private FendeVel.Unity.Common.Services.IIconService _svcIcons;

    private IFindPanePresenter _findPresenter;
    private void ExecuteFind() {
    }
    /// <summary>
    /// Keeps the find toggle button in step with the find pane: when the pane reports a "Close"
    /// property change, the button is unchecked.
    /// </summary>
    private void CloseFind(object source, PropertyChangedEventArgs e) {
        if(e.PropertyName == "Close") {
            _view.findBtn.IsChecked = false;
        }
    }

    public ExportDefinitionsPagePresenter(ExportDefinitionsPageView view, IQKBExportProjectParams wizard, IMessageBoxService msgSvc, IUnityContainer container, ICommands commands, IEventAggregator aggregator, IIconService svcIcons) {
      _typeConverter = new DefTypeToQKBDIMETypeConverters();
      base.View = _view = view;
      view.Model = this;
      _wizard = wizard;
      _msgSvc = msgSvc;
      _container = container;
      _aggregator = aggregator;
      _svcIcons = svcIcons;

      Title = Resources.ExportDefinitionsWizardPage2Title;

      SelectedDefinitions = new FendeVel.Unity.QualityKnowledgeBases.Objects.UniqueObservableCollection<SelectExportDefPM>();
      SelectedDefinitions.CollectionChanged += SelectedListChanged;

      // The child container registers itself as IUnityContainer, so the progress presenter
      // resolved from it receives this child container rather than the application container.
      IUnityContainer dummyContainerL = container.CreateChildContainer();
      dummyContainerL.RegisterType<IUnityContainer>(new InjectionFactory((o, x, n) => { return dummyContainerL; }));
      var progressPM = dummyContainerL.Resolve<IProgressIndicatorPresenter>();
      progressPM.IsIndeterminate = true;
      progressPM.DetailsVisible = true;
      progressPM.CancelButtonVisibility = System.Windows.Visibility.Collapsed;
      progressPM.Title = Resources.Loading;

      // A second child container holds this wizard's export parameters, so the list model resolved
      // from it is bound to the same project as this page.
      IUnityContainer dummyContainer = container.CreateChildContainer();
      dummyContainer.RegisterInstance<IQKBExportProjectParams>(_wizard);

      var findViewsManager = container.Resolve<IFindViewsManager>();
      _findPresenter = findViewsManager.BuildForDataGrid(_view.Grid);
      _findPresenter.PropertyChanged += CloseFind;
      _view.FindPane = _findPresenter.View;
      _view.ModelSelected = this;


      Find = new VisualCommand(new Action(this.ExecuteFind), Resources.CommandShowFindPaneText, commands.Find.Icon, Resources.CommandShowFindPaneToolTip) {
        IsEnabled = true
      };
      _listPM = dummyContainer.Resolve<FendeVel.Unity.QualityKnowledgeBases.PresentationModels.ExportDefinitionsListPM>();
      _view.Model = _listPM;
      // The command manager's requery is raised from both lists, because the AddRemoveCommand
      // instances hook CanExecuteChanged to CommandManager.RequerySuggested and would otherwise
      // not re-evaluate.
      _listPM.PropertyChanged += AvailableListChanged;
      _view.Commands = this;
      _view.ProgressBarView = progressPM.View;
      _view.DoubleClickOnRowAvailable += OnDoubleClickOnRowAvailable;
      _view.DoubleClickOnRowSelected += OnDoubleClickOnRowSelected;
      // The four commands differ only in their flags: all (whole list or just the grid selection)
      // and down (add to the export list or remove from it). The add commands read the available
      // grid and the remove commands read the selected grid.
      AddDown = new AddRemoveCommand(view.availableDefList, this, false, true);
      AddDownAll = new AddRemoveCommand(view.availableDefList, this, true, true);
      RemoveUp = new AddRemoveCommand(view.selectedDefList, this, false, false);
      RemoveUpAll = new AddRemoveCommand(view.selectedDefList, this, true, false);
      _view.buttonGrid.DataContext = this;
    }
    private void AvailableListChanged(object source, PropertyChangedEventArgs e) {
      if(e.PropertyName == "Definitions")
        CommandManager.InvalidateRequerySuggested();
    }
    private void SelectedListChanged(object source, EventArgs e) {
      CommandManager.InvalidateRequerySuggested();
    }

    private void OnSelectionChanged(object source, SelectionEventArgs e) {
    }

    private void OnDoubleClickOnRowAvailable(object sender, EventArgs e) {
      OnAddDown();
    }
    private void OnDoubleClickOnRowSelected(object sender, EventArgs e) {
      OnRemoveUp();
    }
    /// <summary>
    /// Hidden rows are already in the export list, so only visible selected rows are passed on.
    /// </summary>
    public void OnAddDown() {
      using (new WaitCursor()) {
        List<AvailExportDefPM> list = new List<AvailExportDefPM>();
        foreach (AvailExportDefPM defintion in _view.availableDefList.SelectedItems) {
          if (!defintion.Hidden)
            list.Add(defintion);
        }
        this.SelectItemForExport(list);
      }
    }
    public void OnAddDownAll() {
      using (new WaitCursor()) {
        List<AvailExportDefPM> list = new List<AvailExportDefPM>();
        foreach (AvailExportDefPM defintion in _view.availableDefList.Items) {
          if (!defintion.Hidden)
            list.Add(defintion);
        }
        this.SelectItemForExport(list);
      }
    }
    /// <summary>
    /// Two passes: the first adds every chosen item as explicitly selected (true), and the second
    /// resolves each item's prerequisites. For example, if A needs P and Q and Q is already listed,
    /// only P is added, as an implicit (false) entry. The available list is refreshed once at the
    /// end, not per item.
    /// </summary>
    private void SelectItemForExport(List<AvailExportDefPM> list) {
      foreach (AvailExportDefPM item in list) {
        SelectedDefinitions.Add(new SelectExportDefPM(item.Base, true));
      }

      foreach (AvailExportDefPM item in list) {
        // The project returns prerequisite specs keyed by converted type, name and locale ISO
        // name. Each spec is converted back to a definition type for matching.
        FendeVel.QKBDIME.ItemSpecs specs = _wizard.Project.GetPrereqs(_typeConverter.ConvertToDIMEType(item.DefType), item.Name, item.Locale.ISOName);

        foreach (FendeVel.QKBDIME.ItemSpec spec in specs) {
          QKBDefinitionTypes defType = _typeConverter.ConvertFromDIMEType(spec.Type());
          // Prerequisites of a type with no definition kind (AllDefinitions) have no row and are never added.
          if (defType != QKBDefinitionTypes.AllDefinitions) {
            bool found = false;
            // A row matches only when type, name and locale ISO name all agree. The loop stops at
            // the first match whether or not that row was already listed.
            foreach (AvailExportDefPM subItem in _view.availableDefList.Items) {
              if (subItem.DefType == defType && subItem.Name == spec.Name() && subItem.Locale.ISOName == spec.LocaleISO()) {
                found = true;
                if (ExistsInSelectedDefinitions(subItem))
                  break;
                else {
                  SelectedDefinitions.Add(new SelectExportDefPM(subItem.Base, false));
                  _listPM.HideDefinition(subItem);
                  break;
                }
              }
            }
            // If no grid row matches, the list model is asked for the definition directly, and it
            // is added only when the model returns one.
            if (!found) {
              var itemPM = this._listPM.GetSingleDefinition(spec.LocaleISO(), defType, spec.Name());
              if (itemPM != null)
              {
                SelectedDefinitions.Add(new SelectExportDefPM(itemPM, false));
                _listPM.HideDefinition(itemPM.Name, itemPM.DefType, itemPM.Locale.ISOName);
              }
            }
          }
        }
        // The chosen item itself is hidden after its prerequisites, so it no longer shows among
        // the available rows.
        _listPM.HideDefinition(item);
      }
      _listPM.Refresh();
    }
    /// <summary>
    /// Duplicate test by name, type, data type and locale. The selection flag is ignored, so an
    /// implicit entry counts as present.
    /// </summary>
    private bool ExistsInSelectedDefinitions(AvailExportDefPM defintion) {
      return (SelectedDefinitions.FirstOrDefault(o => o.Name == defintion.Name && o.DefType == defintion.DefType && o.DataType == defintion.DataType && o.Locale == defintion.Locale) != null);
    }
    /// <summary>
    /// Implicit prerequisite rows are skipped, so a prerequisite cannot be removed while it is only
    /// in the list because of another definition.
    /// </summary>
    public void OnRemoveUp() {
      using (new WaitCursor()) {
        List<SelectExportDefPM> list = new List<SelectExportDefPM>();
        foreach (SelectExportDefPM definition in _view.selectedDefList.SelectedItems) {
          if (definition.ExplicitlySelected)
            list.Add(definition);
        }
        this.DeselectItemForExport(list);
      }
    }
    /// <summary>
    /// After the chosen items are removed, the remaining entries are copied, the list and the
    /// hidden marks are cleared, and only the explicit entries are re-added through
    /// SelectItemForExport. For example, if A and B both need P and A is removed, B is re-added and
    /// P comes back as implicit. If only A needed P, P disappears.
    /// </summary>
    private void DeselectItemForExport(List<SelectExportDefPM> list) {
      foreach (SelectExportDefPM item in list) {
        SelectedDefinitions.Remove(item);
      }
      //Check if some items still need for export
      UniqueObservableCollection<SelectExportDefPM> temp = new UniqueObservableCollection<SelectExportDefPM>();
      foreach (SelectExportDefPM item in SelectedDefinitions) {
        temp.Add(item);
      }
      for (int i = SelectedDefinitions.Count - 1; i >= 0; i--) {
        SelectedDefinitions.RemoveAt(i);
      }

      _listPM.ClearHidden();
      List<AvailExportDefPM> newDefinitionsToExport = new List<AvailExportDefPM>();
      foreach (SelectExportDefPM selectExportDef in temp) {
        if (selectExportDef.ExplicitlySelected)
          newDefinitionsToExport.Add(new AvailExportDefPM(selectExportDef.Base));
      }
      SelectItemForExport(newDefinitionsToExport);

      _listPM.Refresh();
    }
    /// <summary>
    /// Every listed entry, explicit or implicit, is unhidden in the available list before the
    /// export list is emptied.
    /// </summary>
    public void OnRemoveUpAll() {
      using (new WaitCursor()) {
        foreach (SelectExportDefPM item in SelectedDefinitions)
          _listPM.UnhideDefinition(new AvailExportDefPM(item.Base));

        SelectedDefinitions.Clear();
        _listPM.Refresh();
      }
    }
    
    // IQKBDetailsView
    public ImageSource Icon { get; private set; }

    public string Type { get; private set; }

    // QkbDefinitionsDetailsView only
    public IQKBLocale QKBLocale {
      // Setting a locale is not supported on this page and always throws.
      set { throw new NotSupportedException(); }
    }

    /// <summary>
    /// The available list is refreshed whenever the wizard moves forward onto this page.
    /// </summary>
    public override void OnNextTo()
    {
        base.OnNextTo();
        _listPM.Refresh();
    }

    /// <summary>
    /// The export parameters are released before the base back handling runs.
    /// </summary>
    public override bool OnBackFrom() {
      _wizard.ReleaseExportParams();
      return base.OnBackFrom();
    }

    /// <summary>
    /// Finishing with an empty export grid shows an error and keeps the wizard open by returning
    /// false.
    /// </summary>
    public override bool OnFinish() {
      if (_view.selectedDefList.Items.Count < 1) {
        _msgSvc.Show(Window.GetWindow(_view), Resources.ExportDefinitionsNoDefsSelectedMsg, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
        return false;
      }

      // Mark all definitions for export
      foreach (SelectExportDefPM definition in _view.selectedDefList.Items) {
          // Only explicitly selected definitions are marked here; implicit prerequisite entries
          // are not passed to MarkItem.
          if (definition.ExplicitlySelected) {
                _wizard.Project.MarkItem(_typeConverter.ConvertToDIMEType(definition.DefType), definition.Name, definition.Locale.ISOName);
            }
      }

      return true;
    }

    /// <summary>
    /// Finish is always offered and Next never is, so this page ends the wizard; the empty-list
    /// check is made in OnFinish.
    /// </summary>
    public override bool CanFinish {
      get { return true; }
    }

    public override bool CanNext {
      get { return false; }
    }

    public override void OnHelp()
    {
        IHelpPresenter helpPresenter = _container.Resolve<IHelpPresenter>();

        helpPresenter.Book = HelpBooks.QKBManager;
        helpPresenter.File = "DMCust_QKB_Export2.html";

        helpPresenter.Show();
    }

    /// <summary>
    /// The list model is cancelled before it is disposed, and the find pane handler is detached
    /// before the find presenter is disposed.
    /// </summary>
    public override void Dispose() {
      _listPM.Cancel();
      _listPM.Dispose();
      SelectedDefinitions.Clear();
      if (_findPresenter != null) {
        _findPresenter.PropertyChanged -= CloseFind;
        _findPresenter.Dispose();
      }
      base.Dispose();
    }

    /// <summary>
    /// Enabled state and action both follow the two flags; Execute routes to the matching page
    /// method.
    /// </summary>
    public class AddRemoveCommand : IVisualCommand {
      private System.Windows.Controls.DataGrid _grid;
      private ExportDefinitionsPagePresenter _page;
      private bool _all, _down;

      public AddRemoveCommand(System.Windows.Controls.DataGrid grid, ExportDefinitionsPagePresenter page, bool all, bool down) {
        _grid = grid;
        _page = page;
        _all = all; _down = down;
      }

      /// <summary>
      /// Whole-list add: enabled if any exposed definition is still visible. Whole-list remove:
      /// enabled if the grid has any row. Single add: the selected rows are matched by ID to the
      /// model's exposed definitions, and the command is enabled if any match is not hidden. Single
      /// remove: enabled if any selected row was explicitly selected.
      /// </summary>
      public bool CanExecute(object parameter) {
        bool result = false;
        //if result remains false after evaluation, button is disabled
        if (_all) {
          if (_down)
            return _page._listPM.ExposedDefinitions.Any(item => !item.Hidden);
          else
            result = (_grid.Items.Count > 0);
        } else {
          if (_grid.SelectedItems.Count > 0) {
            if (_down) {
              System.Collections.Generic.IList<AvailExportDefPM> mappedAvail = new System.Collections.Generic.List<AvailExportDefPM>();
              if (_grid.SelectedItems.Count > 0)
                foreach (AvailExportDefPM defintion in _grid.SelectedItems) {
                  foreach (AvailExportDefPM item in _page._listPM.ExposedDefinitions) {
                    if (defintion.ID == item.ID) {
                      mappedAvail.Add(item);
                    }
                  }
                }
              foreach (AvailExportDefPM defintion in mappedAvail) {
                if (!defintion.Hidden) { result = true; break; }
              }
            } else {
              foreach (SelectExportDefPM definition in _grid.SelectedItems) {
                if (definition.ExplicitlySelected) { result = true; break; }
              }
            }
          }
        }

        return result;
      }

      /// <summary>
      /// No event of its own; handlers are forwarded to CommandManager.RequerySuggested.
      /// </summary>
      public event System.EventHandler CanExecuteChanged {
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
      }

      public void Execute(object parameter) {
        if (_all) {
          if (_down)
            _page.OnAddDownAll();
          else
            _page.OnRemoveUpAll();
        } else {
          if (_down)
            _page.OnAddDown();
          else
            _page.OnRemoveUp();
        }
      }

      public System.Windows.Media.ImageSource Icon {
        get { return null; }
      }

      public bool IsChecked {
        get { return true; }
      }

      public System.Windows.Input.KeyGesture KeyGesture {
        get { return null; }
      }
      public string KeyGestureText {
        get { return null; }
      }

      public string Text {
        get { return null; }
      }
      public string ToolTip {
        get { return null; }
      }

      public Visibility Visibility {
        get { return Visibility.Visible; }
      }

      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
  }
}
