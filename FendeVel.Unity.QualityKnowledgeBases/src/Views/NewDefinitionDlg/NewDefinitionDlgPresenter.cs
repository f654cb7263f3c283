/*
 * Drives a dialog that creates a new definition of a chosen data type and definition type in a
 * locale. The selections and the name live in NewDefinitionEditPM, which the constructor hands to
 * the view as its model, and Show asks the PM to suggest a name before the dialog appears. On OK,
 * a missing data type or definition type shows an error and keeps the dialog open. Otherwise the
 * name is checked and the definition is added through svcLocale. OK after a successful add and
 * Cancel both dispose the PM to drop its event subscription.
 */
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.NewDefinitionDlg
{
    public class NewDefinitionDlgPresenter : RenameQKBEntityDialogPresenter<IQKBDefinition>
    {
        #region Public Fields/Properties

        public IQKBLocale Locale
        {
            get
            {
                return locale;
            }

            set
            {
                locale = value;
            }
        }

        public IQKBDefinition NewDef
        {
            get
            {
                return newDef;
            }

            set
            {
                newDef = value;
            }
        }

        public QKBDefinitionTypes? DefType
        {
            get
            {
                return this.pm.SelectedDefType;
            }
            set
            {
                this.pm.SelectedDefType = value;
            }
        }

        public IQKBDataType DataType
        {
            get
            {
                return this.pm.SelectedDataType;
            }
            set
            {
                this.pm.SelectedDataType = value;
                // If the chosen data type has been overridden, the PM stores the overriding data
                // type instead. A null or non-overridden value is stored as given.
                if (value != null && ((IOverriddable)value).OverriddenBy != null)
                {
                    this.pm.SelectedDataType = ((IOverriddable)value).OverriddenBy as IQKBDataType;
                }
            }
        }

        public object Commands
        {
            set { this.view.Commands = value; }
        }

        // name comes from PM.
        public string Name
        {
            get { return this.pm.Name; }
        }

        /// <summary>
        /// Optional extra check used by Proceed; when it is null, Proceed goes straight to the base
        /// behaviour.
        /// </summary>
        public NewNameCheckerDelegate Checker { protected get; set; }

        #endregion

        #region Private/Protected Fields

        protected IQKBLocale locale;
        protected IQKBDefinition newDef;

        private IUnityContainer container;
        private INewDefinitionDlgView view;
        private NewDefinitionEditPM pm;

        // Shared logger
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
        #endregion

        #region Constructors

        public NewDefinitionDlgPresenter(IUnityContainer container, IMessageBoxService svcMsg, INewDefinitionDlgView view, NewDefinitionEditPM pm)
            : base(container, view, pm)
        {
            this.container = container;
            this.svcMsg = svcMsg;

            this.view = view;
            this.pm = pm;

            // The view gets the PM as its data context, so DefType, DataType and Name read the
            // same object the view shows.
            this.view.Model = this.pm;

            this.Content = view;
            this.Title = Resources.NewDefinitionDialogTitle;

            // setup some default things like the helpfile, etc.
            HelpBook = FendeVel.Framework.Views.Help.HelpBooks.DMCust;           
            HelpFile = "DMCust_Cust_NewDef.html";
        }

        #endregion

        public override bool Show()
        {
            // Init runs on every Show, so a DefType assigned before Show yields a suggested name;
            // with no definition type, the name stays as it is.
            this.pm.Init();

            return base.Show();
        }
       
        /// <summary>
        /// If this is successful it will set NewDef with the new IQKBDefinition that was created
        /// </summary>
        protected override void ExecuteOK()
        {
            // The data type is checked first, then the definition type. Each failure shows an
            // error box and returns without closing the dialog, so the user can correct the
            // choice.
            if (DataType == null)
            {
                svcMsg.Show(this.AsWindow(), FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.NewDefinitionDialogNoDataTypeTitle,
                     FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.NewDefinitionDialogNoDataTypeLabel, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }

            if (DefType == null)
            {
                svcMsg.Show(this.AsWindow(), FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.NewDefinitionDialogNoDefinitionTypeTitle,
                     FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.NewDefinitionDialogNoDefinitionTypeLabel, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }

            // Try to add this definition
            if (AddDefinition())
            {
                // The base OK runs and the PM is disposed only when a definition was created. A
                // failed check or a failed add leaves the dialog open with the PM still
                // subscribed.
                base.ExecuteOK();
                this.pm.Dispose();
            }
        }

        /// <summary>
        /// Does the work for creating the new definition.
        /// The created definition will be set to NewDef property on success.
        /// </summary>
        /// <returns>True on success</returns>
        private bool AddDefinition()
        {
            IQKBDefinition newDef = null;

            // checking the name
            CheckNameResult checkResult = this.svcLocale.CheckDefinitionName(this.locale, this.DefType.Value, this.Name);
            // A rejected name is reported with a title and message chosen from the check result,
            // and no definition is added.
            if (checkResult != CheckNameResult.Ok)
            {
                this.svcMsg.Show(this.AsWindow(), 
                    GetMessageForNameCheckError(checkResult, this.Name, this.GetEntityType()), 
                    GetTitleForNameCheckError(checkResult), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
                // Lets make this defintion
                newDef = this.svcLocale.AddDefinition(this.Locale, this.DataType, this.DefType.Value, this.Name);
                this.NewDef = newDef;
                // A null result from the service is logged with the locale name, or "(NONE)" when
                // no locale is set, and the method then returns false.
                if (newDef == null)
                {
                    // Make sure this is logged and a message is given to the user.
                    string lname = this.Locale == null ? "(NONE)" : this.Locale.Name;
                    log.Error(string.Format("Failed to create the new defintion from Locale {0}", lname));
                }
            }      
                      
            return this.NewDef != null;
        }

        protected override CheckNameResult ValidateName()
        {
            CheckNameResult result = base.ValidateName();
            // Only a name that passes the base validation is also checked against definitions of
            // the selected type in the PM's locale. This requires a definition type to be
            // selected, because .Value on an empty nullable throws.
            if (result == CheckNameResult.Ok)
            {
                result = this.svcLocale.CheckDefinitionName(this.pm.Locale, this.pm.SelectedDefType.Value, this.Name);
            }
   
            return result;
        }

        protected override bool Proceed()
        {
            if (this.Checker != null)
            {
                // The checker receives the current name, data type and definition type; a false
                // answer stops the call before base Proceed runs.
                if (!this.Checker(this.pm.Name, this.pm.SelectedDataType, this.pm.SelectedDefType.Value))
                {
                    return false;
                }
            }

            return base.Proceed();
        }

        protected override string GetEntityType()
        {
            // Used as the entity word in the name-check error messages built in AddDefinition.
            return "Definition";
        }

        protected override void ExecuteCancel()
        {
            // The PM unsubscribes from data type updates before the base cancels the dialog.
            this.pm.Dispose(); // cleanup event pairs
            base.ExecuteCancel();
        }
    }
}
