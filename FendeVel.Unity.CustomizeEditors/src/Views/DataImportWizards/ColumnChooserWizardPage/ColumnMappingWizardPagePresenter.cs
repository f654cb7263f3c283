/*
 * Maps each source column to a target column. Loading source fields rebuilds FieldMappings with
 * one Mapping per source field, each pointing at the emptyField placeholder. Every mapping is
 * subscribed, so any change to it recomputes CanFinish as whether at least one mapping has a real
 * target. TargetFields puts the placeholder at index 0 for the picker; TargetFieldIndexes and
 * SelectedSourceFields report the chosen targets and the source fields mapped to them. OnFinish
 * shows an error and refuses when two mappings share one target.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
	using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
	public class ColumnMappingWizardPagePresenter : AbstractColumnChooserWizardPagePresenter
	{
		private readonly IUnityContainer container;
		private readonly IMessageBoxService messageService;

		private bool canFinish;

		public ColumnMappingWizardPagePresenter(IUnityContainer container, IMessageBoxService messageService, ColumnMappingWizardPageView view): base(container)
		{
			this.container = container;
			this.messageService = messageService;
			Title = Resources.DataImporterWizardSelectFields;
			FieldMappings = new ObservableCollection<IMapping>();
			canFinish = false;
			view.Model = this;
			View = view;
		}

		public override bool CanFinish
		{
			get { return canFinish; }
		}

		public ObservableCollection<IMapping> FieldMappings { get; private set; }

		public override ObservableCollection<IField> TargetFields
		{
			get
			{
			    // Reading this property inserts the placeholder at most once; UpdateTargetFields
			    // removes it again before it compares new fields.
			    if (!targetFields.Contains(emptyField))
			    {
			        targetFields.Insert(0, emptyField);
			    }

			    return targetFields;
			}
		}

		public override IList<IField> SelectedSourceFields
		{
			get { return GetSelectedSourceFields(); }
		}

		protected override IList<int> GetTargetFieldIndexes()
		{
			IList<int> indexes = new List<int>();
			foreach (var mapping in FieldMappings)
			{
				if (!string.IsNullOrEmpty(mapping.TargetField.ID))
				{
					// The -1 undoes the placeholder at index 0. Example: targets A and B show as
					// empty, A, B; a mapping to B gives IndexOf 2, so index 1 is recorded.
					indexes.Add(TargetFields.IndexOf(mapping.TargetField) - 1);
				}
			}

			return indexes;
		}

		private IList<IField> GetSelectedSourceFields()
		{
			IList<IField> sourceFieldIds = new List<IField>();
			foreach (var sourceField in SourceFields)
			{
				var mapping = FieldMappings.FirstOrDefault(m => m.SourceField == sourceField);
				// Compares with emptyField by reference, so source fields still mapped to the
				// placeholder are left out.
				if (mapping != null && mapping.TargetField != emptyField)
				{
					sourceFieldIds.Add(mapping.SourceField);
				}
			}

			return sourceFieldIds;
		}

		public override bool OnFinish()
		{
			if (IsMappingsValid())
			{
				return true;
			}

			messageService.Show(Resources.DataImporterWizardTokenUniqueErrorMessage, Resources.ErrorMessageDialogTitle, MessageBoxButton.OK, MessageBoxImage.Hand);

			return false;
		}

		private bool IsMappingsValid()
		{
			foreach (var targetField in TargetFields)
			{
				if (targetField == emptyField)
				{
					continue;
				}
				// Example: two mappings to target A give a count of 2 and fail; any number of
				// mappings on the placeholder are skipped above.
				if (FieldMappings.Count(mapping => mapping.TargetField == targetField) > 1)
				{
					return false;
				}
			}
			return true;
		}

		protected override void PostUpdateSourceFields()
		{
			base.PostUpdateSourceFields();
			// Old mappings are unsubscribed before they are dropped, so they no longer update
			// CanFinish.
			foreach (var mapping in FieldMappings)
			{
				mapping.PropertyChanged -= HandleMappingPropertyChanged;
			}
			FieldMappings.Clear();
			foreach (var sourceField in SourceFields)
			{
				var mapping = new Mapping()
				{
					SourceField = sourceField,
					TargetField = emptyField
				};
				mapping.PropertyChanged += HandleMappingPropertyChanged;
				FieldMappings.Add(mapping);
			}
    }

		protected override void PostUpdateTargetFields()
		{
			base.PostUpdateTargetFields();
		}

		private void HandleMappingPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			canFinish = IsAnyMapped();
			OnPropertyChanged("CanFinish");
		}

		private bool IsAnyMapped()
		{
			// Uses Field.Equals, so a target with an empty ID and description counts as unmapped.
			return FieldMappings.Any(mapping => !emptyField.Equals(mapping.TargetField));
		}

		public override void Dispose()
		{
			if(FieldMappings != null)
			{
				foreach (var mapping in FieldMappings)
				{
					((Mapping) mapping).PropertyChanged -= HandleMappingPropertyChanged;
				}
				FieldMappings.Clear();
			}
		}
	}
}
