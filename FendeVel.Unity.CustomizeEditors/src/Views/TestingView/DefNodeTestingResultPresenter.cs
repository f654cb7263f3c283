/*
 * Presents the result view for the current test result and caches one view per result, so a result
 * shown again reuses its view and its generated presentation model. Setting Result resolves, or
 * fetches from the cache, the matching view and publishes it through View, which raises
 * PropertyChanged. A null result clears the view. Dispose releases every cached result, empties
 * the cache and disposes the current view.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    public class DefNodeTestingResultPresenter : IDefNodeTestingResultPresenter
    {
        private IUnityContainer container;
        private ITestResultView resultView;
        private ITestResult result;

        /// <summary>
        /// Keyed by the result object using its own equality and hash code; a result enters here
        /// once and stays until Dispose.
        /// </summary>
        private Dictionary<ITestResult, ITestResultView> resultViewCache;

        public DefNodeTestingResultPresenter(IUnityContainer container)
        {
            this.container = container;
            this.resultViewCache = new Dictionary<ITestResult, ITestResultView>();
        }

        protected void InitViews(ITestResult result)
        {
            if (result != null)
            {
                if (!this.resultViewCache.ContainsKey(result))
                {
                    // The view type is picked by the result's ResultViewKey as a named container
                    // registration; GenerateViewPM runs only on this first visit, before the view
                    // gets the result as its model.
                    this.resultView = container.Resolve<ITestResultView>(result.ResultViewKey);
                    result.GenerateViewPM();
                    this.resultView.Model = result;
                    this.resultViewCache.Add(result, this.resultView);
                }
                else
                {
                    this.resultView = this.resultViewCache[result];
                }
            }
            else
            {
                this.resultView = null;
            }

            // Routed through the View setter so listeners get a change notification on every
            // Result assignment, even when the same cached view comes back.
            this.View = this.resultView;
        }

        #region IDefNodeTestingResultPresenter
        public ITestResult Result
        {
            get { return this.result; }
            set 
            {
                this.result = value;
                InitViews(value);
            }
        }

        public bool IsResultCached
        {
            get 
            {
                // Because setting a non-null Result always adds it to the cache, this reads true
                // for any non-null Result set through the property.
                if (this.result == null)
                { return false; }
                return this.resultViewCache.ContainsKey(this.result);
            }
        }
        #endregion

        #region IPresenter Members

        public object View
        {
            get { return resultView; }
            set 
            {
                // The cast with as turns any object that is not an ITestResultView into null.
                this.resultView = value as ITestResultView;
                FirePropertyChanged("View");
            }
        }
        #endregion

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

        #region IDisposable Members

        public void Dispose()
        {
            // Disposes the cached result keys; cached views are not disposed here, only the one
            // currently shown.
            foreach (KeyValuePair<ITestResult, ITestResultView> kvp in this.resultViewCache)
            {
                kvp.Key.Dispose();
            }
            this.resultViewCache.Clear();
            if (this.resultView != null)
            {
                this.resultView.Dispose(); 
            }
        }

        #endregion
    }
}
