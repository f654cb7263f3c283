/*
 * Options panel presenter that copies stored settings into CustomizeEditorsOptionsPM on
 * construction and writes them back on Save. The settings live in two stores, this assembly's and
 * QualityKnowledgeBases', and each is saved separately. The view gets the model only after Load
 * has filled it.
 */
using System.ComponentModel;
using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.CustomizeEditors.OptionsView
{
    public class CustomizeEditorsOptionsPresenter : AbstractOptionsPresenter, IOptionsPanelPresenter, INotifyPropertyChanged
    {
        ICustomizeEditorsOptionsView view;
        IEventAggregator aggregator;
        CustomizeEditorsOptionsPM pm;

        public CustomizeEditorsOptionsPresenter(IEventAggregator aggregator, ICustomizeEditorsOptionsView view, CustomizeEditorsOptionsPM pm)
        {
            this.aggregator = aggregator;

            this.Name = Properties.Resources.DefinitionEditorOptionsLabel;

            this.View = view;

            this.pm = pm;

            // Runs before the model is handed to the view, so the bindings first see the stored
            // values.
            Load();

            view.Model = this.pm;
        }

        void Load()
        {
            pm.ShowFullDescriptionsInCategory = Properties.Settings.Default.ShowFullDescriptionsInCategory;

            pm.localeFilterLevel = Properties.Settings.Default.LocaleFilterLevel;
            pm.IsWarnQKBReload = Properties.Settings.Default.WarnReloadQKB;
            pm.IsShowLogWhenLoading = QualityKnowledgeBases.Properties.Settings.Default.ShowLogWhenLoading;

            // A stored -1 means unlimited, and the limit box then shows 255; a stored 40 selects
            // limited and shows 40.
            if (Properties.Settings.Default.MaxNumberSolution == -1)
            {
                pm.UnlimitedSolutionMaxNumber = true;
                pm.MaxNumberSolution = 255;
            }
            else
            {
                pm.LimitedSolutionMaxNumber = true;
                pm.MaxNumberSolution = Properties.Settings.Default.MaxNumberSolution;
            }
        }

        /// <summary>
        /// Reverses Load, writing each model value back to the store it came from; an unlimited
        /// choice becomes -1 again, whatever number the box shows.
        /// </summary>
        public override void Save()
        {
            Properties.Settings.Default.ShowFullDescriptionsInCategory = pm.ShowFullDescriptionsInCategory;

            //International
            if (Properties.Settings.Default.LocaleFilterLevel != pm.localeFilterLevel)
            {
                aggregator.GetEvent<LibFileLocaleFilterChangedEvent>().Publish((EnumLocaleFilters)Properties.Settings.Default.LocaleFilterLevel);
            }

            // The comparison above reads the stored level, so it must run before this line
            // overwrites it.
            Properties.Settings.Default.LocaleFilterLevel = pm.localeFilterLevel;

            //If UnlimitedSolutionMaxNumber, set max number of solutions to -1,
            //otherwise, set maximum number of solutions to what the user selected. 
            Properties.Settings.Default.MaxNumberSolution = pm.UnlimitedSolutionMaxNumber ? -1 : pm.MaxNumberSolution;

            Properties.Settings.Default.WarnReloadQKB = pm.IsWarnQKBReload;

            // Saved before the QualityKnowledgeBases store, whose ShowLogWhenLoading value needs
            // its own Save call below.
            Properties.Settings.Default.Save();

            QualityKnowledgeBases.Properties.Settings.Default.ShowLogWhenLoading = pm.IsShowLogWhenLoading;
            QualityKnowledgeBases.Properties.Settings.Default.Save();
        }
    }
}
