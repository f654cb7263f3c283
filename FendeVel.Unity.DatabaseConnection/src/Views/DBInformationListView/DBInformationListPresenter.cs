/*
 * Presents a small information panel. The presenter keeps the view it is given and stores its own
 * Title, which it announces through PropertyChanged. RetryButtonString and DetailMsg have no
 * storage of their own and read and write the view's properties, so View must be set before either
 * is used.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Net.NetworkInformation;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Serializer;
using FendeVel.Unity.EngineWrapper;
using System.Windows.Controls;
using System.Windows;
using FendeVel.Unity.Common.Event;
using FendeVel.Unity.Common.Utility;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using Microsoft.Win32;
using FendeVel.Unity.Common.Modules;
using Microsoft.Practices.Composite.Regions;
using System.ComponentModel;
using FendeVel.Framework;
namespace FendeVel.Unity.DatabaseConnection.Views.DBInformationListView {
    public class DBInformationListPresenter : IDBInformationListPresenter, INotifyPropertyChanged {
        /// <summary>
        /// These property names are passed to PropertyChanged and must match the public property
        /// names exactly, or bindings to them will not update.
        /// </summary>
        public static readonly string TitlePropertyName = "Title";
        
        public static readonly string TextPropertyName = "Text";

        public static readonly string IconPropertyName = "Icon";

        public static readonly string ButtonsPanelPropertyName = "ButtonsPanel";

        /// <summary>
        /// Only the view is kept; the container, event aggregator and region manager are accepted
        /// but not stored.
        /// </summary>
        public DBInformationListPresenter(IUnityContainer container,            DBInformationListView view,
                                              IEventAggregator eventAggregator, IRegionManager mgrRegion) {
            View = view;
        }

        public IDBInformationListView View { get; private set; }
        private string _title;
        public string Title {
            get { return _title; }
            set {
                // Assigning the current value returns early, so no PropertyChanged is raised when
                // nothing changes.
                if (_title == value) return;

                _title = value;
                FirePropertyChanged(TitlePropertyName);
            }
        }

        /// <summary>
        /// The view's dependency property holds this value, so the presenter reflects whatever the
        /// view or its bindings last wrote.
        /// </summary>
        public string RetryButtonString {
            get { return View.RetryButtonString; }
            set { View.RetryButtonString = value; }
        }

        public string DetailMsg {
            get { return View.DetailMsg; }
            set { View.DetailMsg = value; }
        }

        /// <summary>
        /// INotifyPropertyChanged implementation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
