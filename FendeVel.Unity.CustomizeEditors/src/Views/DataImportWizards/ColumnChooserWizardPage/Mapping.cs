/*
 * Pairs a source field with a target field. Both setters raise PropertyChanged on every
 * assignment, even when the value is unchanged, and ColumnMappingWizardPagePresenter listens for
 * this to recompute CanFinish.
 */
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
	public class Mapping : IMapping
	{
		private IField targetField;
		private IField sourceField;

		public IField TargetField
		{
			get { return targetField; }
			set
			{
				targetField = value;
				OnPropertyChanged("TargetField");
			}
		}

		public IField SourceField
		{
			get { return sourceField; }
			set
			{
				sourceField = value;
				OnPropertyChanged("SourceField");
			}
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
