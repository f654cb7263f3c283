/*
 * Holds the shared state for wizard pages that pick import columns. SourceFields and the protected
 * targetFields collection are replaced through UpdateSourceFields and UpdateTargetFields. Each of
 * these does nothing when the new list holds the same fields; otherwise it refills the collection,
 * raises property change and calls a virtual Post hook that subclasses override. emptyField is a
 * placeholder with empty ID, name and description that subclasses use to mean no choice.
 * Subclasses supply the indexes returned by TargetFieldIndexes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
	public abstract class AbstractColumnChooserWizardPagePresenter : AbstractWizardPagePresenter, IColumnChooserWizardPagePresenter

	{
		private readonly IUnityContainer container;
		protected IField emptyField;
		protected ObservableCollection<IField> targetFields;

		public AbstractColumnChooserWizardPagePresenter(IUnityContainer container)
		{
			this.container = container;
			SourceFields = new ObservableCollection<IField>();
			targetFields = new ObservableCollection<IField>();
			SelectedSourceFields = new List<IField>();
			emptyField = new Field()
			{
				ID = string.Empty,
				Name = string.Empty,
				Description = string.Empty,
				Type = DataType.String
			};
		}

		public void UpdateSourceFields(IList<IField> fields)
		{
			// An unchanged list returns without raising change or calling PostUpdateSourceFields,
			// so state a subclass builds there, such as mappings, is kept.
			if (AreSame(fields, SourceFields))
			{
				return;
			}

			SourceFields.Clear();
			if (fields != null)
			{
				foreach (var field in fields)
				{
					SourceFields.Add(field);
				}
			}

			OnPropertyChanged("SourceFields");
			PostUpdateSourceFields();
		}

		protected virtual void PostUpdateSourceFields()
		{
		}

		/// <summary>
		/// Null and empty lists count as equal. Otherwise the counts must match and every item of
		/// first must be found in second by Equals, so order does not matter.
		/// </summary>
		private bool AreSame(IList<IField> first, IList<IField> second)
		{
			if ((first == null || first.Count <= 0) && (second == null || second.Count <= 0))
			{
				return true;
			}

			if ((first == null || first.Count <= 0) && (second != null && second.Count > 0))
			{
				return false;
			}

			if ((second == null || second.Count <= 0) && (first != null && first.Count > 0))
			{
				return false;
			}

			if (first.Count != second.Count)
			{
				return false;
			}

			foreach (var item in first)
			{
				if (!second.Contains(item))
				{
					return false;
				}
			}

			return true;
		}

		public void UpdateTargetFields(IList<IField> fields)
		{
			// The placeholder is taken out first so that it neither affects the comparison nor
			// stays in the rebuilt list; a subclass getter may add it back.
			targetFields.Remove(emptyField);
            
			if (AreSame(fields, targetFields))
			{
				return;
			}

			targetFields.Clear();
			if (fields != null)
			{
				foreach (var field in fields)
				{
					targetFields.Add(field);
				}
			}

			OnPropertyChanged("TargetFields");
			OnPropertyChanged("SourceFields");
			PostUpdateTargetFields();
		}

		protected virtual void PostUpdateTargetFields()
		{
		}

		public ObservableCollection<IField> SourceFields { get; private set; }

		public virtual ObservableCollection<IField> TargetFields
		{
			get { return targetFields; }
		}

		public virtual IList<IField> SelectedSourceFields { get; private set; }

		public IList<int> TargetFieldIndexes
		{
			get { return GetTargetFieldIndexes(); }
		}

		protected abstract IList<int> GetTargetFieldIndexes();

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}
	}
}
