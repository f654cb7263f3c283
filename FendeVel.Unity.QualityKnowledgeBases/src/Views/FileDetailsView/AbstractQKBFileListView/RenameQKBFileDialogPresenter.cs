/*
 * Rename dialog for file entities that adds a file-specific name check and message on top of the
 * generic rename dialog.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.Common.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Converters;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView {
    public class RenameQKBFileDialogPresenter : RenameQKBEntityDialogPresenter<IQKBFileEntity> {
        public RenameQKBFileDialogPresenter(IUnityContainer container) : base(container) { }
 
        /// <summary>
        /// The file check runs only when the base check returns Ok, and it uses the entity's
        /// locale, the new name and the entity type.
        /// </summary>
        protected override CheckNameResult ValidateName() {
            CheckNameResult ret = base.ValidateName();
            if(ret == CheckNameResult.Ok) {
                IQKBLocale locale = ((IQKBEntity)entity).Locale;
                ret = svcLocale.CheckFileName(locale, Name, entity.Type);
            }
            return ret;
        }

        /// <summary>
        /// For an existing duplicate, the message names the file and the description of the locale
        /// that holds it; any other result uses the base message.
        /// </summary>
        protected override string GetMessageForNameCheckError(CheckNameResult ret, string name, string entityType) {
            if(ret.Equals(CheckNameResult.ExistingDuplicate)) {
                string localeString = svcLocale.GetLocaleDescriptionFor(name, entityType);
                return new CheckNameResultToMessageConverter().Convert(ret, null, new NameCheckDuplicateInfo { FileName = name, Locale = localeString }, null).ToString();
            }
            return base.GetMessageForNameCheckError(ret, name, entityType);
        }
    }
}
