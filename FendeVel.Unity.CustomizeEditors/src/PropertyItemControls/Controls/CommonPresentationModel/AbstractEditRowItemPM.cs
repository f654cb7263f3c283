/*
 * Gives an editable row an edit transaction. BeginEdit snapshots the object with a shallow
 * MemberwiseClone. Setters in derived classes call FirePropertyChanged, which marks the row
 * changed. CancelEdit writes the snapshot back through reflection, and EndEdit raises
 * CommitEditEvent only when something changed and Error is empty. Derived classes validate each
 * property by overriding the indexer, and Error gathers those messages. A second BeginEdit is
 * ignored until EndEdit or CancelEdit ends the current edit.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class AbstractEditRowItemPM: IEditableItemPM
    {
        public event CommitEditEventHandler CommitEditEvent;
        public event CancelEditEventHandler CancelEditEvent;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string name)
        {
            // Any notification marks the row changed, even outside an edit; BeginEdit resets the
            // flag.
            this.isChanged = true;
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public void BeginEdit()
        {
            if (this.inEdit)
                return;

            this.inEdit = true;
            this.backupCopy = this.MemberwiseClone();
            this.isChanged = false;
        }

        public void CancelEdit()
        {
            if (!this.inEdit)
                return;

            this.inEdit = false;
            if (this.isChanged)
            {
                // Copying is skipped when nothing changed; setters that fire during the copy set
                // isChanged again, but the next BeginEdit clears it.
                this.CopyItem(this.backupCopy, this);
            }

            if (this.CancelEditEvent != null)
            {
                this.CancelEditEvent(this, null);
            }
        }

        private void CopyItem(object source, object destination)
        {
            Type type = source.GetType();
            while (type != null)
            {
                UpdateForType(type, source, destination);
                type = type.BaseType;
            }
        }

        private static void UpdateForType(Type type, object source, object destination)
        {
            // GetProperties returns public properties including inherited ones; get-only members
            // such as Error and the indexer fail CanWrite and are skipped.
            PropertyInfo[] pis = type.GetProperties();

            foreach (PropertyInfo pi in pis)
            {
                if (pi.CanWrite)
                {
                    pi.SetValue(destination, pi.GetValue(source, null), null);
                }
            }
        }

        public void EndEdit()
        {
            if (!this.inEdit)
                return;

            this.inEdit = false;
            // A row with validation errors leaves edit mode without committing and keeps its
            // edited values.
            if (string.IsNullOrEmpty(this.Error))
            {
                if (this.isChanged)
                {
                    if (this.CommitEditEvent != null)
                    {
                        this.CommitEditEvent(this, null);
                    }
                }
            }
        }

        public virtual string Error
        {
            get
            {
                StringBuilder error = new StringBuilder();

                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
                {
                    // Each property name is passed to the indexer; a CategoryLikeliHoodItemPM with
                    // both Category and Likelihood at -1 yields two messages joined by a newline.
                    string errorInfo = this[descriptor.Name];
                    if (errorInfo != string.Empty)
                    {
                        error.Append((error.Length != 0 ? Environment.NewLine : "") + errorInfo);
                    }
                }

                return error.ToString();
            }
        }

        public virtual string this[string propertyName]
        {
            get
            {
                return string.Empty;
            }
        }

        private bool inEdit;
        private bool isChanged;
        protected object backupCopy;
    }
}
