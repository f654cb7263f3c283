using System.ComponentModel;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.Utils {

    /// <summary>
    /// This class is used for Hooking all PropertyChanged for need with this code:
    ///    private QuickPropertyChangeHandler handler;
    ///    //Hook All PropertyChanged for Undo and Save
    ///    handler = new QuickPropertyChangeHandler(
    ///        instance.HookAllPropertyChanged
    ///    );
    /// </summary>
    public class QuickPropertyChangeHandler {
        /// <summary>
        /// Calls exectuer only for the listed property names. commonExectuer, when present, runs
        /// for every change.
        /// </summary>
        private string[] propertyNames;
        private System.Action exectuer;
        private PropertyChangedEventHandler commonExectuer;

        public PropertyChangedEventHandler Handler {
            get;
            private set;
        }

        /// <summary>
        /// Hook the "All" mean property event with
        /// </summary>
        /// <param name="exectuer"></param>
        /// <param name="propertyNames"></param>
        public QuickPropertyChangeHandler(System.Action exectuer, params string[] propertyNames) {
            this.exectuer = exectuer;
            this.propertyNames = propertyNames;
            this.Handler = new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
        }

        public QuickPropertyChangeHandler(System.Action exectuer, PropertyChangedEventHandler commonExectuer, params string[] propertyNames)
            : this(exectuer, propertyNames) {
            this.commonExectuer = commonExectuer;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // When a listed property changes, exectuer runs first and then commonExectuer.
            if (propertyNames != null && propertyNames.Contains(e.PropertyName) && exectuer != null) {
                exectuer();
            }
            //if null, skip this
            if (commonExectuer != null) {
                commonExectuer(sender, e);
            }
        }
    }
}
