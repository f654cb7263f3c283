using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// Base for group nodes of the token branch; any property change asks the view to reload with a
    /// forced clear.
    /// </summary>
    public abstract class GroupTokenBranchPMBase<T> : GroupWithUsedFlagPMBase<T>, IGroupTokenBranchNodePM
        where T : Group
    {
        /// <summary>
        /// Composite constructor.
        /// </summary>
        /// <param name="container"></param>
        public GroupTokenBranchPMBase(IUnityContainer container)
            : base(container)
        {
        }

        #region Overrided Methods

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Passing true forces the reloading view to clear; the base handler is not called, so
            // only the reload event is raised here.
            FireRequireReloadEvent(true);
        }
        #endregion

        #region IValidatablePresentationModel Members

        /// <summary>
        /// Gets the not being used MSG.
        /// </summary>
        /// <value>The not being used MSG.</value>
        public override string NotBeingUsedMsg
        {
            get
            {
                // Replaces the generic unused-group message with the token-specific one.
                return Resources.DefinitionEditorTestingResultUnusedGroupTokenResult;
            }
        }
        #endregion
    }
}
