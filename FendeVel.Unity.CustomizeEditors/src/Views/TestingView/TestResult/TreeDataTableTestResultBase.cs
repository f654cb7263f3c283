using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Practices.Unity;
using myModel = FendeVel.Unity.CustomizeEditors.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Common = FendeVel.Unity.Common;
    /// <summary>
    /// TreeDataTableTestResultBase
    /// </summary>
    /// <typeparam name="T">T</typeparam>
    public class TreeDataTableTestResultBase<T> : TestResultBase<T>, myModel.TestResult.ITreeDataTableTestResult
    {
        /// <summary>
        /// Model
        /// </summary>
        protected Common.PresentationModels.TreeGrid.ITreeGridPM treeGridPM;

        /// <summary>
        /// Initializes a new instance of the TreeDataTableTestResultBase
        /// </summary>
        /// <param name="container">IUnityContainer instance</param>
        /// <param name="viewKey">view key</param>
        public TreeDataTableTestResultBase(IUnityContainer container, string viewKey)
            : base(container, viewKey)
        {
        }

        /// <summary>
        /// Load result
        /// </summary>
        protected override void LoadResult()
        {
            // Each load resolves a fresh tree-grid model from the container. Items is null until
            // this has run.
            treeGridPM = container.Resolve<Common.PresentationModels.TreeGrid.ITreeGridPM>();
        }

        /// <summary>
        /// Gets items.
        /// </summary>
        public IList Items
        {
            get { return treeGridPM.VisibleItems; }
        }
    }
}
