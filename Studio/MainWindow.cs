/*
 * Builds the studio's main window in code: a menu, the shared tool bar and the active root's tool
 * bar docked on top, then a grid with the navigation tree, a splitter, and the details and visuals
 * regions. A tree selection runs two handlers in turn: one replaces the content of the details
 * region and disposes the details it replaces, the other hands the selection to the module root
 * above the node. Modules can also send details through ShowDetailsEvent and
 * ShowEntityDetailsEvent, which reach the same methods on the UI thread. The container must
 * already hold the region manager, commands, event aggregator and visuals manager when the
 * constructor runs, and the tree stays empty until LoadNavigation is called.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.Common.Visuals;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// The studio's main window: the shared commands in a menu and tool bar, then the tool bar of the tree root
    /// that holds the selection; on the left the navigation tree of the modules' roots; on the right the details of
    /// the selected item (with the details header region), and below them the visuals (editors, viewers) as tabs.
    /// The regions are those the modules name (<see cref="RegionNames"/>).
    /// </summary>
    public class MainWindow : Window
    {
        /// <summary>
        /// Kept so that entity details and the options panels can be resolved later, after
        /// construction.
        /// </summary>
        private readonly IUnityContainer container;
        private readonly TreeView navigation = new TreeView();
        /// <summary>
        /// The tool bar of the active root; HandOnSelection swaps its content and clears it when
        /// the selection has no root.
        /// </summary>
        private readonly ContentControl rootToolBar = new ContentControl();
        private readonly IRegionManager regionManager;
        private static readonly FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(typeof(MainWindow).Namespace);
        /// <summary>The entity details shown, disposed when other details replace them.</summary>
        private IDisposable shownDetails;
        /// <summary>
        /// The root that last got an activation of true, compared by reference, so roots hear of
        /// activation only when the selection moves into another root's tree; null when the
        /// selection has no administration-item root.
        /// </summary>
        private FendeVel.Unity.Common.Navigation.IAdministrationItem activeRoot;

        public MainWindow(IUnityContainer container)
        {
            this.container = container;
            regionManager = container.Resolve<IRegionManager>();
            Title = "FendeVel Studio";
            Width = 1200;
            Height = 800;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var commands = container.Resolve<ICommands>();
            // The top-docked children stack in the order they are added, and the body, added last,
            // fills the rest of the panel.
            var root = new DockPanel();
            var menu = BuildMenu(commands);
            DockPanel.SetDock(menu, Dock.Top);
            root.Children.Add(menu);
            var toolBar = BuildToolBar(commands);
            DockPanel.SetDock(toolBar, Dock.Top);
            root.Children.Add(toolBar);
            DockPanel.SetDock(rootToolBar, Dock.Top);
            root.Children.Add(rootToolBar);

            var body = new Grid();
            // Column widths: 300 pixels for the tree, the splitter's own width, and the rest for
            // the details and visuals.
            body.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(300) });
            body.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            body.ColumnDefinitions.Add(new ColumnDefinition());
            navigation.ItemTemplate = BuildNodeTemplate();
            navigation.ItemContainerStyle = BuildNodeStyle();
            // Both handlers are on the same event, so ShowDetails runs before HandOnSelection for
            // each selection.
            navigation.SelectedItemChanged += (s, e) => ShowDetails(e.NewValue);
            navigation.SelectedItemChanged += (s, e) => HandOnSelection(e.NewValue);
            // ThreadOption.UIThread brings events published on other threads onto the UI thread,
            // and the true argument keeps a strong reference to this window's handler.
            container.Resolve<Microsoft.Practices.Composite.Events.IEventAggregator>().GetEvent<FendeVel.Unity.Common.Events.ShowDetailsEvent>()
                .Subscribe(ShowDetailsOf, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread, true);
            container.Resolve<Microsoft.Practices.Composite.Events.IEventAggregator>().GetEvent<FendeVel.Unity.Common.Events.ShowEntityDetailsEvent>()
                .Subscribe(ShowEntityDetails, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread, true);
            Grid.SetColumn(navigation, 0);
            body.Children.Add(navigation);
            var splitter = new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch };
            Grid.SetColumn(splitter, 1);
            body.Children.Add(splitter);

            var right = new Grid();
            // Rows: the header at its own height, the details, the splitter, then the visuals; the
            // details and the visuals share the remaining height equally at first.
            right.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            right.RowDefinitions.Add(new RowDefinition());
            right.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            right.RowDefinitions.Add(new RowDefinition());
            // The header region lays out its views side by side through the horizontal panel.
            var header = new ItemsControl { ItemsPanel = HorizontalPanel(), Margin = new Thickness(4) };
            RegionManager.SetRegionName(header, RegionNames.DetailsHeaderExtraContent);
            Grid.SetRow(header, 0);
            right.Children.Add(header);
            var details = new ContentControl();
            RegionManager.SetRegionName(details, RegionNames.Details);
            Grid.SetRow(details, 1);
            right.Children.Add(details);
            var split = new GridSplitter { Height = 4, HorizontalAlignment = HorizontalAlignment.Stretch };
            Grid.SetRow(split, 2);
            right.Children.Add(split);
            var visuals = new TabControl();
            var tabStyle = new Style(typeof(TabItem));
            // Each tab's header is bound to that tab's own content, and the converter turns the
            // visual into its title with the help of the visuals manager.
            tabStyle.Setters.Add(new Setter(HeaderedContentControl.HeaderProperty, new Binding("Content")
            {
                RelativeSource = RelativeSource.Self,
                Converter = new VisualTitleConverter(container.Resolve<IVisualsManager>())
            }));
            visuals.ItemContainerStyle = tabStyle;
            RegionManager.SetRegionName(visuals, RegionNames.Visuals);
            Grid.SetRow(visuals, 3);
            right.Children.Add(visuals);
            Grid.SetColumn(right, 2);
            body.Children.Add(right);
            root.Children.Add(body);
            Content = root;
        }

        /// <summary>Shows the navigation roots of the modules.</summary>
        public void LoadNavigation(NavigationTreePM model)
        {
            navigation.ItemsSource = model.RootItems;
        }

        /// <summary>
        /// Shows the details of the selected node: the presenter of a node that gives one, else the details its
        /// module registered for the node's entity (<see cref="EntityDetailsPresenter"/>). Either is disposed when
        /// other details take its place.
        /// </summary>
        private void ShowDetails(object selected)
        {
            // A node that provides a presenter wins, even if it also has an Entity property.
            var provider = selected as IViewPresenterProvider;
            if (provider != null)
            {
                IViewPresenter presenter = provider.ViewPresenter;
                ShowDetailsOf(presenter);
                // Set after ShowDetailsOf, because that call disposes the previous shownDetails;
                // set before it, the new presenter would be disposed at once.
                shownDetails = presenter as IDisposable;
            }
            else
                ShowEntityDetails(EntityOf(selected));
        }

        /// <summary>The entity of a navigation node that holds one (the nodes of the entities a module browses).</summary>
        private static IEntity EntityOf(object node)
        {
            if (node == null) return null;
            // Found by reflection: the first public property named Entity whose type is IEntity or
            // a type that implements it; a node without one, or one holding a non-IEntity value,
            // gives null.
            var property = node.GetType().GetProperties().FirstOrDefault(p => p.Name == "Entity" && typeof(IEntity).IsAssignableFrom(p.PropertyType));
            return property == null ? null : property.GetValue(node, null) as IEntity;
        }

        /// <summary>Shows an entity's details (a selected node's, or those a module asks for by ShowEntityDetailsEvent).</summary>
        private void ShowEntityDetails(IEntity entity)
        {
            EntityDetailsPresenter details = null;
            try
            {
                // For returns null for a null entity or a type with nothing registered, and
                // ShowDetailsOf(null) then leaves the region empty.
                details = EntityDetailsPresenter.For(container, entity);
            }
            catch (Exception ex)
            {
                // The entity can't be null here, because For returns before anything can throw
                // when it is null. On failure the region is cleared rather than left showing the
                // old details.
                log.Error("Showing the details of " + entity.Name, ex);
            }
            ShowDetailsOf(details);
            // Assigned after ShowDetailsOf, for the same reason as in ShowDetails.
            shownDetails = details;
        }

        /// <summary>
        /// Tells the module root (an administration item) above the selected node about the selection, so its
        /// commands follow it, and takes that root's context menu for the tree and its tool bar. The root whose tree
        /// holds the selection is the active one: its commands are those the shared menu and tool bar run.
        /// </summary>
        private void HandOnSelection(object selected)
        {
            // Climbs the Parent links to the top node; a null selection, or one that isn't an
            // ITreeViewItemPM, gives no root.
            var node = selected as ITreeViewItemPM;
            while (node != null && node.Parent != null) node = node.Parent;
            var root = node as FendeVel.Unity.Common.Navigation.IAdministrationItem;
            if (root != activeRoot)
            {
                // The old root is deactivated before the new one is activated.
                if (activeRoot != null) activeRoot.HandleActivationChanged(this, new FendeVel.Unity.Common.Services.ActivationChangedEventArgs(false));
                activeRoot = root;
                if (root != null) root.HandleActivationChanged(this, new FendeVel.Unity.Common.Services.ActivationChangedEventArgs(true));
            }
            // Every selection change is forwarded, including a move within the same root.
            if (root != null) root.HandleSelectionChanged(this, new SelectionEventArgs(selected));
            rootToolBar.Content = root == null ? null : root.ToolBar;
            // The context menu comes from the top node whenever it provides one, whether or not
            // that node is an administration item.
            var menus = node as FendeVel.Unity.Common.Navigation.IContextMenuProvider;
            navigation.ContextMenu = menus == null ? null : menus.ContextMenu;
        }

        /// <summary>Shows a presenter that a module asks to show (ShowDetailsEvent) in the details region.</summary>
        private void ShowDetailsOf(IViewPresenter presenter)
        {
            IRegion region = regionManager.Regions[RegionNames.Details];
            // Copied with ToList because removing views while enumerating region.Views would
            // change the collection being enumerated.
            foreach (object view in region.Views.ToList()) region.Remove(view);
            // Presenters shown straight from ShowDetailsEvent are not tracked here, so this window
            // never disposes them.
            if (shownDetails != null)
            {
                shownDetails.Dispose();
                shownDetails = null;
            }
            object shown = presenter == null ? null : presenter.View;
            // A null presenter or view leaves the region empty.
            if (shown == null) return;
            region.Add(shown);
            region.Activate(shown);
        }

        private Menu BuildMenu(ICommands commands)
        {
            var menu = new Menu();
            var file = new MenuItem { Header = "_File" };
            var exit = new MenuItem { Header = "E_xit" };
            exit.Click += (s, e) => Close();
            file.Items.Add(exit);
            menu.Items.Add(file);
            var edit = new MenuItem { Header = "_Edit" };
            // CommandItem also binds each command's key gesture on the window.
            foreach (CompoundCommand command in new[] { commands.Undo, commands.Redo, commands.Copy, commands.Paste, commands.Delete, commands.Rename })
                edit.Items.Add(CommandItem(command));
            menu.Items.Add(edit);
            var view = new MenuItem { Header = "_View" };
            view.Items.Add(CommandItem(commands.Refresh));
            view.Items.Add(CommandItem(commands.Find));
            menu.Items.Add(view);
            var tools = new MenuItem { Header = "_Tools" };
            var options = new MenuItem { Header = "_Options..." };
            // Each click opens a new dialog, owned by this window, with every options panel
            // presenter the container resolves.
            options.Click += (s, e) => new OptionsDialogPresenter(container, container.ResolveAll<IOptionsPanelPresenter>()) { Owner = this }.Show();
            tools.Items.Add(options);
            menu.Items.Add(tools);
            var help = new MenuItem { Header = "_Help" };
            help.Items.Add(CommandItem(commands.ContextHelp));
            menu.Items.Add(help);
            return menu;
        }

        private static ToolBar BuildToolBar(ICommands commands)
        {
            var toolBar = new ToolBar();
            // Delete, Refresh and Find also appear in the menu; their buttons run the same command
            // objects.
            foreach (CompoundCommand command in new[] { commands.New, commands.Open, commands.Save, commands.Delete, commands.Refresh, commands.Find })
            {
                var button = new Button { Command = command, ToolTip = command.ToolTip };
                // A 16 by 16 icon when the command has one, else the command's text.
                button.Content = command.Icon != null ? (object)new Image { Source = command.Icon, Width = 16, Height = 16 } : command.Text;
                toolBar.Items.Add(button);
            }
            return toolBar;
        }

        private MenuItem CommandItem(CompoundCommand command)
        {
            var item = new MenuItem { Header = command.Text, Command = command };
            if (command.Icon != null) item.Icon = new Image { Source = command.Icon, Width = 16, Height = 16 };
            if (command.KeyGesture != null)
            {
                // The shortcut text is formatted for the current UI culture.
                item.InputGestureText = command.KeyGesture.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentUICulture);
                // Added to the window's input bindings, so the shortcut works wherever focus is in
                // the window, once for each menu entry built.
                InputBindings.Add(new KeyBinding(command, command.KeyGesture));
            }
            return item;
        }

        /// <summary>
        /// Used as the items panel of the details header region.
        /// </summary>
        private static ItemsPanelTemplate HorizontalPanel()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            return new ItemsPanelTemplate(panel);
        }

        private static HierarchicalDataTemplate BuildNodeTemplate()
        {
            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var icon = new FrameworkElementFactory(typeof(Image));
            icon.SetValue(WidthProperty, 16.0);
            icon.SetValue(HeightProperty, 16.0);
            icon.SetValue(MarginProperty, new Thickness(0, 0, 4, 0));
            icon.SetBinding(Image.SourceProperty, new Binding("Icon"));
            row.AppendChild(icon);
            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            row.AppendChild(name);
            // Set as the tree's item template: the children come from the Children property and
            // the text from Name, with a 16 by 16 icon from Icon, and all are bound by name at run
            // time.
            return new HierarchicalDataTemplate(typeof(ITreeViewItemPM))
            {
                ItemsSource = new Binding("Children"),
                VisualTree = row
            };
        }

        private static Style BuildNodeStyle()
        {
            var style = new Style(typeof(TreeViewItem));
            // Two-way, so a model that sets IsSelected selects its node, which raises
            // SelectedItemChanged, and a click in the tree updates the model.
            style.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay }));
            style.Setters.Add(new Setter(TreeViewItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            return style;
        }
    }
}
