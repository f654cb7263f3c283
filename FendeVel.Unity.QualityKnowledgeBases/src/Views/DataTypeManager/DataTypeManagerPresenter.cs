namespace FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager
{
    using System.ComponentModel;

    using FendeVel.Framework.Views.Help;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Miscellaneous;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Views.AbstractDialog;
    using FendeVel.Unity.QualityKnowledgeBases.Objects;
    using FendeVel.Unity.QualityKnowledgeBases.Properties;
    using FendeVel.Unity.QualityKnowledgeBases.Services;

    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Presenter for DataType(s) (manage).
    /// </summary>
    public class DataTypeManagerPresenter : AbstractDialogPresenter
    {
        /// <summary>
        /// The container.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// The message box service.
        /// </summary>
        private IMessageBoxService svcMsgBox;

        /// <summary>
        /// The icon service.
        /// </summary>
        private IIconService svcIcon;

        /// <summary>
        /// The quality knowledge base icon service.
        /// </summary>
        private IQKBIconService svcQKBIcon;

        /// <summary>
        /// The aggregator.
        /// </summary>
        private IEventAggregator aggregator;

        /// <summary>
        /// The view.
        /// </summary>
        private IDataTypeManagerView view;

        /// <summary>
        /// The presentation model.
        /// </summary>
        private DataTypeMgrPM pm;

        /// <summary>
        /// The locale service.
        /// </summary>
        private IQKBLocaleService svcLocale;

        /// <summary>
        /// The locale.
        /// </summary>
        private IQKBLocale locale;

        /// <summary>
        /// Sets the data type that is selected initially.
        /// </summary>
        public IQKBDataType InitDataType
        {
            set
            {
                this.pm.InitDataType = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTypeManagerPresenter"/> class.
        /// </summary>
        /// <param name="locale">
        /// The locale.
        /// </param>
        /// <param name="commands">
        /// The commands.
        /// </param>
        /// <param name="svcLocale">
        /// The locale service.
        /// </param>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <param name="svcMsgBox">
        /// The message box service.
        /// </param>
        /// <param name="aggregator">
        /// The aggregator.
        /// </param>
        /// <param name="svcIcon">
        /// The icon service.
        /// </param>
        /// <param name="svcQKBIcon">
        /// The quality knowledge base icon service.
        /// </param>
        /// <param name="view">
        /// The view.
        /// </param>
        /// <param name="pm">
        /// The presentation model.
        /// </param>
        public DataTypeManagerPresenter(IQKBLocale locale, ICommands commands, IQKBLocaleService svcLocale, IUnityContainer container, IMessageBoxService svcMsgBox, IEventAggregator aggregator, IIconService svcIcon, IQKBIconService svcQKBIcon, DataTypeManagerView view, DataTypeMgrPM pm)
            : base(container)
        {
            this.container = container;
            this.svcMsgBox = svcMsgBox;
            this.svcIcon = svcIcon;
            this.svcQKBIcon = svcQKBIcon;
            this.aggregator = aggregator;
            this.view = view;
            this.pm = pm;
            // The presentation model shows its message boxes over this dialog window, so the owner
            // is set before any command on it can run.
            this.pm.Owner = this.AsWindow(); ////the owner of showing message box
            this.svcLocale = svcLocale;

            // Store locale
            this.locale = locale;

            // Set the Model of the view to the pm
            this.view.Model = this.pm;

            // Binds the shared delete key gesture per control, so the key deletes a data type
            // while the grid has focus and a token while the token list has focus.
            commands.AddKeyBinding(this.view.DataTypeView, this.pm.Delete);
            commands.AddKeyBinding(this.view.DataTokenView, this.pm.DeleteToken);

            // On the dialog
            this.Title = Resources.ManageDataTypeDialogTitle;
            this.Content = this.view; // assign the view to the base presenter
            this.Width = 450;
            this.Height = 500;

            // Help
            this.HelpBook = HelpBooks.IntelligenceHubGuide;
            this.HelpFile = "DMCust_Cust_ManDataTypes.html";

            // The presentation model raises a notification named "NewDataType" after both create
            // and duplicate; this handler turns it into focus on the name field.
            this.pm.PropertyChanged += this.pm_PropertyChanged;
        }

        /// <summary>
        /// Listens to the detail pm's PropertyChanged events to focus the name field when required.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The property change event args.
        /// </param>
        private void pm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // "NewDataType" here is a notification name only, never a bound property, so renaming
            // the command leaves this check working.
            if (e.PropertyName == "NewDataType")
            {
                this.view.FocusNameTextField();
            }
        }

        /// <summary>
        /// Data type OK action.
        /// </summary>
        protected override void ExecuteOK()
        {
            // While the selected item has a validation error, OK does nothing and the dialog stays
            // open so the name can be corrected.
            if (this.pm.IsValid)
            {
                // close & apply changes
                base.ExecuteOK();
                // Changes are saved only after the base class has closed the dialog; any errors
                // from the save come up in a message box afterwards, not inside the dialog.
                using (new WaitCursor())
                {
                    this.pm.SaveToModel();
                }
            }
        }

        /// <summary>
        /// Overridden Show method.
        /// </summary>
        /// <returns>boolean for if the window was closed by ok or cancel</returns>
        public override bool Show()
        {
            using (new WaitCursor())
            {
                // Reloads the data types and locales every time the dialog is shown, so edits
                // cancelled in an earlier session are thrown away.
                this.pm.Refresh();
            }

            return base.Show();
        }
    }
}
