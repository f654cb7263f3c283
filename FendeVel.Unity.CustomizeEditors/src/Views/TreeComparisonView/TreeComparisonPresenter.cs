/*
 * Presenter for the tree comparison view: it keeps a list of candidate trees and selects the left
 * and right tree by index into that list. Setting either index raises change notifications for the
 * index and for the tree it selects. It then reruns the comparison and passes the merged diffs to
 * the view to draw.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.TreeComparisonView {
    public class TreeComparisonPresenter : ITreeComparisonPresenter, INotifyPropertyChanged {
        public ObservableCollection<ITreeViewPM> AvailableTreeViewPMList { get; private set; }
        public ITreeViewPM LeftTreePM {
            get {
                return AvailableTreeViewPMList[LeftTreePMIndex];
            }
        }
        public ITreeViewPM RightTreePM {
            get {
                return AvailableTreeViewPMList[RightTreePMIndex];
            }
        }
        public string CompareHeader { get; set; }
        private ITreeComparisonView view;
        public TreeComparisonPresenter(ITreeComparisonView view) {
            this.view = view;
            // Hands this presenter to the view as its model, which the shown TreeComparisonView
            // makes its DataContext.
            this.view.Model = this;
            AvailableTreeViewPMList = new ObservableCollection<ITreeViewPM>();
            comparer = new TreeComparer();
        }
        /// <summary>
        /// Refills the existing collection in place, so bindings to it see the change; it does not
        /// rerun the comparison.
        /// </summary>
        public void InitAvailableTreeViewPMList(IList<ITreeViewPM> list) {
            AvailableTreeViewPMList.Clear();
            foreach (var item in list) {
                AvailableTreeViewPMList.Add(DeepCloneTreePM(item));
            }
        }
        private ITreeViewPM DeepCloneTreePM(ITreeViewPM item) {
            return item;
        }
        int lIndex;
        public int LeftTreePMIndex {
            get {
                return lIndex;
            }
            set {
                lIndex = value;
                FirePropertyChanged("LeftTreePMIndex");
                FirePropertyChanged("LeftTreePM");
                Refresh();
            }
        }
        int rIndex;
        public int RightTreePMIndex {
            get {
                return rIndex;
            }
            set {
                rIndex = value;
                FirePropertyChanged("RightTreePMIndex");
                FirePropertyChanged("RightTreePM");
                Refresh();
            }
        }
        TreeComparer comparer;
        /// <summary>
        /// The comparison runs only when candidates exist and reads both selected trees by their
        /// current indexes; the view is redrawn in every case, after DiffModel has rebuilt its
        /// shapes.
        /// </summary>
        public void Refresh() {
            if (AvailableTreeViewPMList != null && AvailableTreeViewPMList.Count > 0) {
                comparer.CompareTree(LeftTreePM, RightTreePM);
                view.DiffModel = comparer.Result;
            }
            view.Refresh();
        }
        public object View { get { return view; } }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
