/*
 * Category drop-down that shows either each entry's long format or its abbreviation, depending on
 * the ShowFullDescriptionsInCategory user setting. The choice is made at construction and redone
 * whenever the application settings are saved. The settings handler is removed in Dispose.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Controls.SelectItemsExpander;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using System.Configuration;
using FendeVel.Unity.CustomizeEditors.Properties;
using System.ComponentModel;
using FendeVel.Framework.Views;
using FendeVel.Framework.ActiveItems.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ListSelectionViews
{
    public class CategoryListSelectionView : ComboBoxLabelControl
    {
        public CategoryListSelectionView(ListSelectionViewPM<IPropertyCategoryListSelectionItem, FendeVel.Unity.CustomizeEditors.Objects.AbbrevDescInfo> pm) 
            : base(pm)
        {
            UpdateCategoryFormat();
            // Settings.Default outlives the view, so this subscription keeps the view reachable
            // until Dispose removes it.
            Settings.Default.SettingsSaving += new SettingsSavingEventHandler(OnDefaultSettingsSaving);
        }
        
        private void OnDefaultSettingsSaving(object sender, CancelEventArgs e)
        {
            UpdateCategoryFormat();
        }

        private void UpdateCategoryFormat()
        {
            bool isShowLongCategory = Settings.Default.ShowFullDescriptionsInCategory;
            // The setting picks which member of AbbrevDescInfo is displayed: true shows
            // LongFormat, false shows Abbreviation.
            DisplayMemberPath = isShowLongCategory ? "LongFormat" : "Abbreviation";
        }

        public override void Dispose()
        {
            Settings.Default.SettingsSaving-= new SettingsSavingEventHandler(OnDefaultSettingsSaving);
            base.Dispose();
        }
    }
}
