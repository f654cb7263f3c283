/*
 * Models one quality knowledge base entry: its key, display name, folder path, privacy and
 * activation flags, and its lock and permission state, and raises PropertyChanged for bound views.
 * Setting Path builds a QKBInfo from that folder, and Version and Product are read from it.
 * Several properties are coupled: making an entry private moves all-user activation to the current
 * user, and each lock change also raises IsLocked and IsReadOnly. The lock-by-this-process value
 * is accepted once, then ignored until Reset is called. Equality uses Name, Path and IsPrivate,
 * the same values that are joined into ID.
 */
using FendeVel.Unity.Common.Objects;
using System;
using System.ComponentModel;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class DMSQKB
        : IDMSQKB
    {
        private QKBInfo info;
        private bool isPrivate;
        private bool isActiveForApp;
        private bool isActiveInSetting;
        private string path;
        /// <summary>
        /// Guards IsLockedByThisProcess: once a value has been accepted this is true, and later
        /// assignments are ignored until Reset clears it.
        /// </summary>
        private bool hasUpdateIsLockedByThisProcess;
        private string secondaryKey;
        private bool isActiveForCurrentUser;
        private bool isActiveForAllUser;
        private bool isLockedByAnotherProcess;
        private bool isLockedByThisProcess;

        public DMSQKB() : base() { }

        public DMSQKB(string key, string name, string path)
        {
            this.Key = key;
            this.Name = name;
            this.Path = path;
        }

        public DMSQKB(string key, string name, string path, bool isActive)
            : this(key, name, path)
        {
            this.IsActiveForApp = isActive;
        }

        public string Key
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the stored key only when the entry is not private and is active for the current
        /// user; otherwise it returns an empty string, while the stored value is kept.
        /// </summary>
        public string SecondaryKey
        {
            get
            {
                if (!this.IsPrivate && this.IsActiveForCurrentUser)
                {
                    return this.secondaryKey;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                this.secondaryKey = value;
            }
        }

        /// <summary>
        /// Null until a non-null Path has been set, because info is only created in the Path
        /// setter.
        /// </summary>
        public string Version
        {
            get
            {
                if (this.info != null)
                {
                    return this.info.Version;
                }

                return null;
            }
        }

        public string Product
        {
            get
            {
                if (this.info != null)
                {
                    return this.info.Product;
                }

                return null;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                // Only a real change raises events; a null path skips building QKBInfo but still
                // raises all three notifications.
                if (this.path != value)
                {
                    this.path = value;
                    if (this.path != null)
                    {
                        this.info = new QKBInfo(this.path);
                    }
                    // Version and Product come from info, so they are announced together with
                    // Path.
                    FirePropertyChanged("Path");
                    FirePropertyChanged("Version");
                    FirePropertyChanged("Product");
                }
            }
        }

        public void SetName(string newName)
        {
            this.Name = newName;
            this.FirePropertyChanged("Name");
        }

        /// <summary>
        /// After the first line the flag is clear, so the setter applies false and sets the flag
        /// again; the last line clears it once more, which leaves the lock false and the next
        /// assignment free to apply.
        /// </summary>
        public void Reset()
        {
            this.hasUpdateIsLockedByThisProcess = false;
            this.IsLockedByThisProcess = false;
            this.hasUpdateIsLockedByThisProcess = false;
        }

        public bool IsPrivate
        {
            get
            {
                return this.isPrivate;
            }

            set
            {
                if (this.isPrivate != value)
                {
                    this.isPrivate = value;
                    // Example: an entry active for the app and for all users that becomes private
                    // ends up active for the current user only; each of those setters raises its
                    // own event before IsPrivate is announced.
                    if (this.isPrivate && this.isActiveForAllUser && this.IsActiveForApp)
                    {
                        this.IsActiveForAllUser = false;
                        this.IsActiveForCurrentUser = true;
                    }

                    FirePropertyChanged("IsPrivate");
                }
            }
        }

        public bool IsActiveForApp
        {
            get
            {
                return this.isActiveForApp;
            }

            set
            {
                if (this.isActiveForApp != value)
                {
                    this.isActiveForApp = value;
                    FirePropertyChanged("IsActiveForApp");
                }
            }
        }

        public bool IsActiveForCurrentUser
        {
            get
            {
                return this.isActiveForCurrentUser;
            }

            set
            {
                if (this.isActiveForCurrentUser != value)
                {
                    this.isActiveForCurrentUser = value;
                    this.FirePropertyChanged("IsActiveForCurrentUser");
                }
            }
        }

        public bool IsActiveForAllUser
        {
            get
            {
                return this.isActiveForAllUser;
            }

            set
            {
                if (this.isActiveForAllUser != value)
                {
                    this.isActiveForAllUser = value;
                    this.FirePropertyChanged("IsActiveForAllUser");
                }
            }
        }

        public bool IsLockedByAnotherProcess
        {
            get
            {
                return this.isLockedByAnotherProcess;
            }
            set
            {
                if (this.isLockedByAnotherProcess != value)
                {
                    this.isLockedByAnotherProcess = value;
                    FirePropertyChanged("IsLockedByAnotherProcess");
                    FirePropertyChanged("IsLocked");
                    FirePropertyChanged("IsReadOnly");
                }
            }
        }

        public bool IsLockedByThisProcess
        {
            get
            {
                return this.isLockedByThisProcess;
            }
            // There is no equality check here, so the first assignment after construction or Reset
            // always raises the three events, even when the value is unchanged.
            set
            {
                if (!this.hasUpdateIsLockedByThisProcess)
                {
                    this.isLockedByThisProcess = value;
                    this.hasUpdateIsLockedByThisProcess = true;
                    FirePropertyChanged("IsLockedByThisProcess");
                    FirePropertyChanged("IsLocked");
                    FirePropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Reflects only a lock held by another process; a lock held by this process does not
        /// count.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return this.IsLockedByAnotherProcess;
            }
        }

        public bool HasPermissionToRead
        {
            get;
            set;
        }

        public bool HasPermissionToEdit
        {
            get;
            set;
        }

        public bool IsReadOnly
        {
            // Editable only when all three hold: edit permission, a lock taken by this process,
            // and no lock from another process. Example: edit permission plus this process's lock
            // still gives true while another process also holds a lock.
            get { return this.IsLockedByAnotherProcess || !this.HasPermissionToEdit || !this.IsLockedByThisProcess; }
        }

        public string Name
        {
            get;
            private set;
        }

        public string Type
        {
            get { return "QualityKnowledgeBase"; }
        }

        public string ID
        {
            get
            {
                // Joins the values that Equals compares; IsPrivate adds "True" or "False".
                return Path + Name + this.IsPrivate.ToString();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IDMSQKB))
            {
                return false;
            }

            IDMSQKB other = obj as IDMSQKB;
            // Accepts any IDMSQKB, not only DMSQKB, and compares names and paths as ordinal
            // strings.
            return this.Name == other.Name && this.path == other.Path && this.IsPrivate == other.IsPrivate;
        }

    }
}
