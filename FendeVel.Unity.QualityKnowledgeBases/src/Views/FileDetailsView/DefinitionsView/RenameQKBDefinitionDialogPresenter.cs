/*
 * Rename dialog for definitions. Proceed first consults an optional Checker supplied by the
 * caller, and stops when it returns false. ValidateName runs the base checks and, if they pass,
 * asks svcLocale whether the name suits the definition's locale and type.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using Microsoft.Practices.Unity;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView
{
    using RenameQKBEntityDlg;

    public class RenameQKBDefinitionDialogPresenter : RenameQKBEntityDialogPresenter<IQKBDefinition>
    {
        public RenameQKBDefinitionDialogPresenter(IUnityContainer container, IRenameQKBEntityDialogView view, INameEditPM pm)
            : base(container, view, pm)
        {
        }

        /// <summary>
        /// Unity builds the presenter through this constructor when resolving it.
        /// </summary>
        [InjectionConstructor]
        public RenameQKBDefinitionDialogPresenter(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Any caller can set the checker, but only this class and its subclasses can read it; null
        /// skips the check.
        /// </summary>
        public ReameCheckerDelegate Checker { protected get; set; }

        protected override bool Proceed()
        {
            if (Checker != null && !Checker(entity, Name))
            {
                return false;
            }

            return base.Proceed();
        }

        override protected CheckNameResult ValidateName()
        {
            var result = base.ValidateName();
            if (result != CheckNameResult.OK)
            {
                return result;
            }
            
            // Runs only after the base checks return OK, so a base failure is reported first.
            return svcLocale.CheckDefinitionName(entity.Locale, entity.DefType, Name);
        }
    }
}
