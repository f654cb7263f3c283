// Namespaces that files of this part name in a using directive and that hold no type of their own.
namespace FendeVel.Unity.DatabaseConnection.Helpers { }
namespace FendeVel.Unity.DatabaseConnection.Views.DiagramView { }
namespace FendeVel.Unity.DatabaseConnection.Views.TableDetailsView { }

// Namespaces of the shared framework that files of this part name in a using directive and take no type from.
namespace FendeVel.Framework.Controls { } // named by an xmlns of TableDetailsPortletView.xaml
namespace FendeVel.Framework.Events { }
namespace FendeVel.Framework.Properties { }
namespace FendeVel.Framework.Utility { }
namespace FendeVel.Unity.Common.Constants { }
namespace FendeVel.Unity.Common.DependencyProperties { }
namespace FendeVel.Unity.Common.Enums { }
namespace FendeVel.Unity.Common.Event { }
namespace FendeVel.Unity.Common.Events.DatabaseConnection { }
namespace FendeVel.Unity.Common.Modules { }
namespace FendeVel.Unity.Common.Notification { }
namespace FendeVel.Unity.Common.Notification.Interactivity { }
namespace FendeVel.Unity.Common.Plugins { }
namespace FendeVel.Unity.Common.PresentationModels.TablesView { }
namespace FendeVel.Unity.Common.Presenters { }
namespace FendeVel.Unity.Common.Prototypes.SaveConnection { }
namespace FendeVel.Unity.Common.Repository { }
namespace FendeVel.Unity.Common.Security { }
namespace FendeVel.Unity.Common.Services.ManagementServers { }
namespace FendeVel.Unity.Common.Utility { }
namespace FendeVel.Unity.Common.Views.Connections { }
namespace FendeVel.Unity.Common.Views.ConnectionsDialogs { }
namespace FendeVel.Unity.Common.Views.Controls { }
namespace FendeVel.Unity.Common.Views.DataCollection { }
namespace FendeVel.Unity.Common.Views.DataView { }
namespace FendeVel.Unity.Common.Views.Demo { }
namespace FendeVel.Unity.Common.Views.Factories { }
namespace FendeVel.Unity.Common.Views.ProfileJob { }
namespace FendeVel.Unity.Common.Views.Wizard { }
namespace FendeVel.Unity.Database { }
namespace FendeVel.Unity.DataService { }
namespace FendeVel.Unity.Service { }
namespace FendeVel.Windows.Forms.Common { }
namespace FendeVel.Windows.Forms.DatabaseConnections { }
