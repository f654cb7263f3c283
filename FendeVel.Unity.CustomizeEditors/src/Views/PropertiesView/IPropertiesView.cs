/*
 * Declares the presenter and view contracts for a properties panel. The presenter is handed the
 * node to show through a write-only Node property. The view receives its model, its selection and
 * property flags and its region manager through setters. Both contracts expose FocusUI.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.PropertiesView
{
    using System;
    using Microsoft.Practices.Composite.Regions;
    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Visuals;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.CustomizeEditors.PropertyItemControls;

    #region IPropertiesPresenter
    public interface IPropertiesPresenter : IViewPresenter, IVisualPresenter, IDisposable
    {
        INodePropertyPM Node
        {
            set;
        }
        
        void FocusUI();

    }
    #endregion IPropertiesPresenter

    #region IPropertiesView
    public interface IPropertiesView : IVisualView
    {
        object Model
        {
            set;
        }

        bool HasNodeSelected
        {
            set;
        }

        bool HasProperties
        {
            set;
        }

        /// <summary>
        /// This is the only view member here that can be read as well as written.
        /// </summary>
        bool IsSelectedPropTab
        {
            get;
            set;
        }

        void FocusUI();

        #region Properties
        IRegionManager RegionManager
        {
            set;
        }
        #endregion
    }
    #endregion IPropertiesView
}
