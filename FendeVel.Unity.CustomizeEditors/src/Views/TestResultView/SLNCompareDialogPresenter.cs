/*
 * Runs a non-modal dialog that hosts a tree comparison view. The tree list, header and left/right
 * tree indices set here are stored and forwarded to the comparison presenter on every set. Closing
 * through Cancel or Dispose raises a "ShutDownCompare" PropertyChanged notice, which listeners can
 * treat as the signal that the comparison ended.
 */
using System.Collections.Generic;
using System.Windows;

using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Framework.Commands;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Views.TreeComparisonView;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class SLNCompareDialogPresenter : AbstractDialogPresenter, INotifyPropertyChanged
    {
        #region Constructors (1)

        public SLNCompareDialogPresenter(IUnityContainer container,
            ITreeComparisonPresenter treeComparisonPresenter)
            : base(container)
        {
            this.container = container;
            this.treeComparisonPresenter = treeComparisonPresenter;
            // Sized to its content, with OK and Help hidden and Cancel relabeled to serve as the
            // close button.
            this.IsModal = false;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.Title = Resources.SolumntionCompareDialogTitle;
            this.OK.Visibility = Visibility.Collapsed;
            this.Help.Visibility = Visibility.Collapsed;
            this.Cancel.Text = Resources.SolumntionCompareDialogCloseButtonTxt;
            this.Content = this.treeComparisonPresenter.View;
        }

        #endregion Constructors

        #region Protected methods (2)

        /// <summary>
        /// The notice comes after the base cancel. "ShutDownCompare" names no property of this
        /// class and acts only as a closing signal.
        /// </summary>
        protected override void ExecuteCancel()
        {
            base.ExecuteCancel();
            this.FirePropertyChanged("ShutDownCompare");
        }

        /// <summary>
        /// Here the notice goes out before base.Dispose, while the presenter is still intact.
        /// </summary>
        protected override void Dispose()
        {           
            this.FirePropertyChanged("ShutDownCompare");
            base.Dispose();
        }

        #endregion Protected methods

        /// <summary>
        /// Write-only. The list goes straight to the comparison presenter as the trees it can
        /// choose from. The header and both indices below are also kept here for reading back, and
        /// none is checked here.
        /// </summary>
        public IList<ITreeViewPM> SLNPMs
        {
            set
            {
                this.treeComparisonPresenter.InitAvailableTreeViewPMList(value);
            }
        }

        public string CompareHeader
        {
            get { return this.compareHeader; }
            set 
            {
                this.compareHeader = value;
                this.treeComparisonPresenter.CompareHeader = value;
            }
        }

        public int LeftTreeIndex
        {
            get
            {
                return this.leftTreeIndex;
            }
            set
            {
                this.leftTreeIndex = value;
                this.treeComparisonPresenter.LeftTreePMIndex = value;
            }
        }

        public int RightTreeIndex
        { 
            get
            {
                return this.rightTreeIndex;
            }
            set
            {
                this.rightTreeIndex = value;
                this.treeComparisonPresenter.RightTreePMIndex = value;
            }
        }

        private IUnityContainer container;

        private int leftTreeIndex;
        private int rightTreeIndex;

        private string compareHeader;

        private FendeVel.Unity.CustomizeEditors.Views.TreeComparisonView.ITreeComparisonPresenter treeComparisonPresenter;

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
