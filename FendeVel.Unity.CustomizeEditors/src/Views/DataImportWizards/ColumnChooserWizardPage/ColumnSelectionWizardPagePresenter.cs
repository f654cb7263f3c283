/*
 * A wizard page where a single source column is chosen. Setting SelectedField refills
 * SelectedSourceFields with that one field, or leaves it empty on null, and CanFinish follows
 * whether a field is chosen. The target indexes are always the single index 0.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;


namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
	using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
	public class ColumnSelectionWizardPagePresenter : AbstractColumnChooserWizardPagePresenter, IColumnChooserWizardPagePresenter
	{
		private readonly IUnityContainer container;

		private bool canFinish;
		private IField selectedField;

		public ColumnSelectionWizardPagePresenter(IUnityContainer container, ColumnSelectionWizardPageView view): base(container)
		{
			this.container = container;
			Title = Resources.DataImporterWizardSelectField;
			// DataContext is set directly, so the view's bindings see this presenter.
			view.DataContext = this;
			View = view;
			canFinish = false;
		}

		public override bool CanFinish
		{
			get { return canFinish; }
		}

		public IField SelectedField
		{
			get { return selectedField; }
			set
			{
				// Assigning the field that is already selected returns early, so no change events
				// fire.
				if (selectedField == value)
				{
					return;
				}

				selectedField = value;
				OnPropertyChanged("SelectedField");
				
				// SelectedSourceFields always holds just the current selection. A null selection
				// leaves it empty, and canFinish is then set to false.
				SelectedSourceFields.Clear();
				if (selectedField != null)
				{
					SelectedSourceFields.Add(selectedField);
				}
				canFinish = selectedField != null;
				OnPropertyChanged("SelectedSourceFields");
			}
		}

		protected override IList<int> GetTargetFieldIndexes()
		{
			// Returns a new list on every call that holds only index 0, whatever the selection.
			return new List<int>() {0};
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}
	}
}
