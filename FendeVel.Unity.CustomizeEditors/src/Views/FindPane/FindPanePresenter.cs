/*
 * Wires a find bar to a chosen data control. The presenter builds the Find Next, Find Previous and
 * Find Options commands, keeps one grid matcher and one tree matcher, and hands itself to the view
 * as its model. Setting ControlIndex looks up a control in DicDataControls, picks the matcher by
 * control type, points it at that control and installs it in FindModel, which pushes its current
 * criteria into it. When FindModel's criteria change, IsReady is recomputed and the presenter
 * enables or disables both find commands to match. Each find is delegated to the installed
 * matcher, and then the criteria are recorded in a history list.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    /// <summary>
    /// Holds the search text, the active matcher and the list of texts already searched, and raises
    /// change notifications that the presenter listens to.
    /// </summary>
    public class DataMatchModel : INotifyPropertyChanged
    {
        private string criteria;
        public string Criteria
        {
            get { return criteria; }
            // IsReady is true only for non-empty text: "" gives false and "ab" gives true. The
            // value is also forwarded to the installed matcher, so the text shown and the text
            // searched stay the same.
            set
            {
                criteria = value;
                IsReady = !string.IsNullOrEmpty(criteria);
                FirePropertyChanged("IsReady");
                FirePropertyChanged("Criteria");
                if (controlMatchModel != null)
                    controlMatchModel.Criteria = value;
            }
        }

        private IControlMatchModel controlMatchModel;
        public IControlMatchModel ControlMatchModel 
        {
            get { return controlMatchModel; }
            // The incoming matcher is seeded with the current criteria before it is stored, so
            // switching controls keeps the typed text. The value must not be null, because it is
            // dereferenced first.
            set {value.Criteria = criteria; controlMatchModel = value;}
        }

        public bool IsReady { get; private set; }

        public ObservableCollection<string> CriteriaHistory { get; private set; }

        /// <summary>
        /// Requires ControlMatchModel to have been set first, normally through the presenter's
        /// ControlIndex setter.
        /// </summary>
        public void FindNext()
        {
            controlMatchModel.Find(true);
            UpdateHistory();
        }

        public void FindPrevious()
        {
            controlMatchModel.Find(false);
            UpdateHistory();
        }

        /// <summary>
        /// Adds the criteria only when it is not already present, so repeating a search leaves the
        /// history unchanged. Contains uses default string equality, so "abc" and "ABC" are kept as
        /// two separate entries.
        /// </summary>
        private void UpdateHistory()
        {
            if (!CriteriaHistory.Contains(Criteria))
            {
                CriteriaHistory.Add(Criteria);
            }
        }
        public DataMatchModel()
        {
            // Criteria is assigned before CriteriaHistory exists. This works because the setter
            // never touches the history, and it leaves IsReady false at start.
            Criteria = "";
            CriteriaHistory = new ObservableCollection<string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }

    public class FindPanePresenter : IFindPanePresenter, INotifyPropertyChanged
    {

        IUnityContainer container;
        IFindPaneView view;
        public DataMatchModel FindModel { get; private set; }
        public VisualCommand FindOptions { get; private set; }
        public VisualCommand FindNext { get; private set; }
        public VisualCommand FindPrevious { get; private set; }
        public FindPanePresenter(IUnityContainer container, IIconService svcIcon, IFindPaneView view)
        {
            this.container = container;
            this.view = view;
            dataGridMatchModel = new GridMatchModel();
            treeViewMatchModel = new TreeMatchModel();
            FindModel = new DataMatchModel();
            DicDataControls = new Dictionary<int, object>();
            FindNext = new VisualCommand(ExecuteFindNext, "Find Next",
                svcIcon.GetActionIcon("FindNext16.png"), "Find Next Match");
            FindPrevious = new VisualCommand(ExecuteFindPrevious, "Find Previous",
                svcIcon.GetActionIcon("FindPrevious16.png"), "Find Previous Match");
            FindOptions = new VisualCommand(ExecuteFindOption, "Find Option",
                svcIcon.GetActionIcon("Options16.png"), "Find Option");
            FindOptions.IsEnabled = true;
            FindModel.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
            this.view.Model = this;
        }

        /// <summary>
        /// Copies IsReady onto both find commands. Notifications for any other property name are
        /// ignored.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsReady")
            {
                FindNext.IsEnabled = FindModel.IsReady;
                FindPrevious.IsEnabled = FindModel.IsReady;
            }
        }

        private void ExecuteFindNext()
        {
            FindModel.FindNext();
        }

        private void ExecuteFindPrevious()
        {
            FindModel.FindPrevious();
        }

        private void ExecuteFindOption()
        {
        }

        public object View
        {
            get { return view; }
        }

        #region data bindings
  
        /// <summary>
        /// ControlIndex rejects any index that is not below Count, so callers must fill this with
        /// keys counting up from zero.
        /// </summary>
        public Dictionary<int, object> DicDataControls { get; private set; }

        private IControlMatchModel dataGridMatchModel;
        private IControlMatchModel treeViewMatchModel;
        private int controlIndex;

        /// <summary>
        /// Write-only. A DataGrid entry selects the shared grid matcher and a TreeView entry
        /// selects the shared tree matcher. The chosen matcher is bound to that control and then
        /// made FindModel's active matcher, which also copies the current criteria into it.
        /// </summary>
        public int ControlIndex 
        {
            set
            {
                if (DicDataControls.Count <= value)
                {
                    throw new System.ArgumentOutOfRangeException("value");
                }
                IControlMatchModel matchModel = null;
                if (DicDataControls[value] is System.Windows.Controls.DataGrid)
                {
                    matchModel = dataGridMatchModel;
                }
                else if (DicDataControls[value] is System.Windows.Controls.TreeView)
                {
                    matchModel = treeViewMatchModel;
                }
                matchModel.DataControl = DicDataControls[value];
                FindModel.ControlMatchModel = matchModel;
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }

}
