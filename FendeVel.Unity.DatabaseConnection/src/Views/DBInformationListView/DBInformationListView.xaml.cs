/*
 * Code-behind for a WPF user control that holds Title, RetryButtonString and DetailMsg as
 * dependency properties. The markup can bind to them, and the presenter sets them through the view
 * interface.
 */
using System.Windows.Controls;
using System.Windows;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Event;
using FendeVel.Unity.Common.Services;
using System.Windows.Controls.Primitives;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using FendeVel.Unity.Serializer;
using FendeVel.Unity.EngineWrapper;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.DependencyProperties;

namespace FendeVel.Unity.DatabaseConnection.Views.DBInformationListView {
    /// <summary>
    /// Interaction logic for DBInformationListView.xaml
    /// </summary>
    public partial class DBInformationListView : UserControl, IDBInformationListView {
        /// <summary>
        /// Registered without metadata, so each property defaults to null and has no change
        /// callback. The registered name must match the CLR wrapper for XAML bindings to resolve.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
           DependencyProperty.Register("Title", typeof(string),
           typeof(DBInformationListView));

        public static readonly DependencyProperty RetryButtonStringProperty =
            DependencyProperty.Register("RetryButtonString", typeof(string),
            typeof(DBInformationListView));

        public static readonly DependencyProperty DetailMsgProperty =
            DependencyProperty.Register("DetailMsg", typeof(string),
            typeof(DBInformationListView));

        public DBInformationListView() {
            // Builds the visual tree from the markup; it must run before any named element of the
            // XAML is touched.
            InitializeComponent();
        }

        public string Title {
            // The wrappers only call GetValue and SetValue, because bindings write the dependency
            // property directly and would skip any extra logic put here.
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string RetryButtonString {
            get { return (string)GetValue(RetryButtonStringProperty); }
            set { SetValue(RetryButtonStringProperty, value); }
        }

        public string DetailMsg {
            get { return (string)GetValue(DetailMsgProperty); }
            set { SetValue(DetailMsgProperty, value); }
        }
    }

}
