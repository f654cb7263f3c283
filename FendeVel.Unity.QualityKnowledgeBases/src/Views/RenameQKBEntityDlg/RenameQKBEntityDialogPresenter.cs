/*
 * Generic rename dialog for a knowledge-base entity of type T, with the edited text kept in a
 * name-edit presentation model that InitialName and Name pass through to. On OK the name is
 * checked: definitions go straight to the locale service's definition check, while other entities
 * must be non-empty, changed and pass the data type check. A passing name then goes through the
 * overridable Proceed hook before the dialog's OK handling. A failing one shows a message whose
 * title and text come from result converters, and the dialog stays open.
 */
using System;
using System.Text;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Views.AbstractDialog;
using System.Windows;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.BlueFusionPP;
using Definition = FendeVel.Unity.QualityKnowledgeBases.Objects.Definition;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.Services;
using System.ComponentModel;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg
{
    public class RenameQKBEntityDialogPresenter<T>
        : AbstractDialogPresenter, IRenameQKBEntityDialogPresenter
        where T : IQKBEntity
    {
        protected IMessageBoxService svcMsg;
        protected IQKBLocaleService svcLocale;
        protected T entity;

        private INameEditPM pm;
        private ILabeldRenameQKBEntityDialogView labeldView;

        public string InitialName {
            get { return pm.InitialName; }
            set { pm.InitialName = value; }
        }

        public string Name {
            get { return pm.Name; }
            set { pm.Name = value; }
        }

        /// <summary>
        /// The cast throws if value is not a T; a null entity seeds an empty InitialName.
        /// </summary>
        public IQKBEntity QKBEntity { set {
            entity = (T)value;
            InitialName = (entity != null) ? entity.Name : string.Empty;
        }}

        /// <summary>
        /// Marks the constructor Unity calls when resolving this type. It resolves the name model
        /// and the labelled view itself and wires them together.
        /// </summary>
        [InjectionConstructor]
        public RenameQKBEntityDialogPresenter(IUnityContainer container)
            : base(container)
        {
            svcMsg = container.Resolve<IMessageBoxService>();
            svcLocale = container.Resolve<IQKBLocaleService>();

            pm = container.Resolve<NameEditPM>();
            labeldView = container.Resolve<ILabeldRenameQKBEntityDialogView>();
            labeldView.Model = pm;

            Content = labeldView;

            Title = Properties.Resources.RenameDialogTitle;

            Label = Properties.Resources.RenameDialogLabel;

            Help.Visibility = Visibility.Collapsed;

            pm.PropertyChanged += new PropertyChangedEventHandler(pm_PropertyChanged);
        }

        private void pm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public RenameQKBEntityDialogPresenter(IUnityContainer container, IRenameQKBEntityDialogView view,INameEditPM pm)
            : base(container)
        {
            svcMsg = container.Resolve<IMessageBoxService>();
            svcLocale = container.Resolve<IQKBLocaleService>();

            Content = view;
            this.pm = pm;

            this.pm.PropertyChanged += new PropertyChangedEventHandler(pm_PropertyChanged);
        }
        
        /// <summary>
        /// Writes to the labelled view, which only the injection constructor assigns.
        /// </summary>
        public string Label {
            set { labeldView.Label = value; }
        }

        protected override void ExecuteOK()
        {
            CheckNameResult ret = CheckNameResult.OK;
            // Definitions skip the empty and unchanged checks and rely on CheckDefinitionName
            // alone. For other entities, InitialName "Old" with Name "Old" gives ERR_NO_CHANGE and
            // a message. With no entity set, any new non-empty name passes as OK.
            if (entity is Definition) {
                Definition def = entity as Definition;
                ret = svcLocale.CheckDefinitionName(entity.Locale, def.DefType, Name);
            }
            else if (string.IsNullOrEmpty(Name))
                ret = CheckNameResult.ERR_ENTITY_NAME_EMPTY;
            else if (Name == InitialName)
                ret = CheckNameResult.ERR_NO_CHANGE;
            else if(entity!= null)
                ret = svcLocale.CheckDatatypeName(entity.Locale,Name);

            if (ret == CheckNameResult.OK)
            {
                // If Proceed returns false, the dialog stays open without a message.
                if(Proceed())
                    base.ExecuteOK();
                return;
            }

            svcMsg.Show(AsWindow(),
                GetMessageForNameCheckError(ret, Name, GetEntityType()),
                GetTitleForNameCheckError(ret), MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Hook that lets subclasses veto or act before the base OK handling; this version always
        /// allows it.
        /// </summary>
        protected virtual bool Proceed()
        {
            return true;
        }

        protected virtual string GetEntityType()
        {
            if (entity != null)
                return entity.Type;
            return string.Empty;
        }

        protected virtual CheckNameResult ValidateName()
        {
            CheckNameResult ret = CheckNameResult.OK;
            if (string.IsNullOrEmpty(Name))
                ret = CheckNameResult.ERR_ENTITY_NAME_EMPTY;

            return ret;
        }

        protected virtual string GetTitleForNameCheckError(CheckNameResult ret)
        {
            return new Converters.CheckNameResultToLabelConverter().Convert(ret, null, null, null).ToString();
        }

        protected virtual string GetMessageForNameCheckError(CheckNameResult ret, string name, string entityType)
        {
            return new Converters.CheckNameResultToMessageConverter().Convert(ret, null,
                new NameCheckInfo
                {
                    EntityType = entityType,
                    EntityName = name
                }, null).ToString();
        }
    }
}
