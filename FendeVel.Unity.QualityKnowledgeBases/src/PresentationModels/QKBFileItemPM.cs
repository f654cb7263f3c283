/*
 * Presents one knowledge-base file entity in lists. Name, FilePath and the lock state are copied
 * from the model at construction and then kept here with change notification, while Description,
 * Locale, ID, Type and Owner are read from the model on every access. Created and Modified query
 * the file system each time, and Update raises notifications for the values read through so that
 * bindings refresh after the model changes. Reload, Save, SaveAs and Dispose forward to the model.
 */
using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class QKBFileItemPM : INotifyPropertyChanged, IQKBEntity, IListItemPM<IQKBFileEntity>
    {
        /// <summary>
        /// Copied at construction; later renames of the model are not picked up unless this is set.
        /// </summary>
        string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    FirePropertyChanged("Name");
                }
            }
        }

        string filePath;
        public string FilePath
        {
            get { return filePath; }
            internal set
            {
                if (filePath != value)
                {
                    filePath = value;
                    FirePropertyChanged("FilePath");
                }
            }
        }

        public string Information
        {
            get { return string.Empty; }
        }

        public string LocaleName
        {
            get
            {
                return Locale.Name;
            }
        }

        /// <summary>
        /// Reads the file system on every access, including from ToString.
        /// </summary>
        public DateTime Created
        {
            get
            {
                return System.IO.File.GetCreationTime(FilePath);
            }
        }

        public DateTime Modified
        {
            get
            {
                return System.IO.File.GetLastWriteTime(FilePath);
            }
        }

        public string Description
        {
            get
            {
                return Model.Description;
            }
        }

        /// <summary>
        /// Raises no change notification of its own; IsLocked raises IsReadOnly when it moves both.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public IQKBFileEntity Model { get; private set; }

        #region Constructor
        public QKBFileItemPM(IQKBFileEntity model)
        {
            Model = model;
            Name = model.Name;
            FilePath = model.FilePath;
            // Sets the field directly, and syncs IsReadOnly to the initial lock state.
            isLocked = model.IsLocked;
            IsReadOnly = isLocked;
        }
        #endregion

        #region Public functions


        /// <summary>
        /// Raises Name and Owner along with the model-backed values; FilePath and IsLocked are not
        /// refreshed here.
        /// </summary>
        public void Update()
        {
            FirePropertyChanged("Name");
            FirePropertyChanged("Description");
            FirePropertyChanged("Owner");
            FirePropertyChanged("Information");
            FirePropertyChanged("Created");
            FirePropertyChanged("Modified");

        }

        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(String propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion  // INotifyProperChange implementation
        #region IQKBEntity memebers
        public IQKBLocale Locale { get { return Model.Locale; } }

        public bool IsRemovable { get { return true; } }
        bool isLocked;
        public bool IsLocked
        {
            get { return isLocked; }
            // Keeps IsReadOnly equal to the lock state and notifies both; assigning the current
            // value does nothing.
            internal set
            {
                if (isLocked != value)
                {
                    isLocked = value;
                    IsReadOnly = value;
                    FirePropertyChanged("IsLocked");
                    FirePropertyChanged("IsReadOnly");
                }
            }
        }

        public string ID { get { return Model.ID; } }

        public string Type { get { return Model.Type; } }

        public string Owner
        {
            get
            {
                return Model.Owner;
            }

            // Writes straight to the model without raising Owner; call Update to refresh bindings.
            set
            {
                Model.Owner = value;
            }
        }

        public void Reload()
        {
            Model.Reload();
        }

        public void Save()
        {
            Model.Save();
        }

        public void SaveAs(string newName)
        {
            Model.SaveAs(newName);
        }

        /// <summary>
        /// Does nothing when Model is null.
        /// </summary>
        public void Dispose()
        {
            if (Model != null)
            {
                Model.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Comma-separated with no spaces; building it touches the file system through Created and
        /// Modified.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3},{4},{5}", Name, Description, FilePath, LocaleName, Created, Modified);
        }

    }
}
