/*
 * Presenter contract for editing a QKB definition. On top of the entity editor presenter, it adds
 * visibility, detection and bulk deletion of invalid nodes, reloading with a given definition or
 * refreshing the current one, covering the view, and unloading the model. Reload and refresh
 * report success as a boolean.
 */
using FendeVel.Framework.Helpers;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Views.InputView;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.PFD;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.Views.TestingView;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    public interface IQKBDefinitionEditorPresenter : IQKBEntityEditorPresenter
    {
        bool IsVisible { get; }
        bool ExistInvalideNodes { get; }
        void DeleteAllInvalidNodes();
        bool ReloadDefinition(IQKBDefinition definition);
        bool RefreshDefinition();
        void Cover(bool isCover);
        void UnloadModel();
    }
}
