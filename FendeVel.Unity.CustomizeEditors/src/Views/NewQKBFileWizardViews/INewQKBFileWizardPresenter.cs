/*
 * Wizard presenter for a new QKB file that takes a default name and exposes an IQKBFileEntity.
 */
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    public interface INewQKBFileWizardPresenter : IAbstractWizardPresenter
    {
        string DefaultName { set; }
        IQKBFileEntity FileEntity { get; }
    }
}
