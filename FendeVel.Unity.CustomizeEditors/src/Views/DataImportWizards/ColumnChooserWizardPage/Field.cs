/*
 * Describes one import column with an ID, name, type and description, and raises PropertyChanged
 * only when a setter receives a different value. Equality is by ID and description, so two
 * instances with matching values, such as separate empty placeholders, count as equal for Equals
 * and for collection Contains and Remove.
 */
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
	public class Field : IField
	{
		private string id;
		private string name;
		private DataType type;
		private string description;

		public string ID
		{
			get { return id; }
			set
			{
				if (string.Equals(id, value))
				{
					return;
				}

				id = value;
				OnPropertyChanged("ID");
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (string.Equals(name, value))
				{
					return;
				}

				name = value;
				OnPropertyChanged("Name");
			}
		}

		public DataType Type
		{
			get { return type; }
			set
			{
				if (type == value)
				{
					return;
				}

				type = value;
				OnPropertyChanged("Type");
			}
		}

		public string Description
		{
			get { return description; }
			set
			{
				if (string.Equals(description, value))
				{
					return;
				}

				description = value;
				OnPropertyChanged("Description");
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

		public override bool Equals(object obj)
		{
			if (!(obj is IField))
			{
				return false;
			}

			return ((IField) obj).ID == id && ((IField) obj).Description == Description;
		}

		public override int GetHashCode()
		{
			if (ID == null)
			{
				return 0;
			}

			// Hashes the joined ID and description, in line with Equals; a null ID hashes to 0.
			// Example: ID "a" and description "b" hash the same as "ab".
			return (ID + Description).GetHashCode();
		}
	}
}
