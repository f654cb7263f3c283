/*
 * Wraps a BlueFusionPP definition object together with the locale, data type and definition type
 * it was loaded under, and exposes it as an IQKBDefinition. Name, Owner and deprecation state are
 * read from and written through to the wrapped object. Each change made through Name, Deprecate or
 * UndoDeprecate also stamps the current OS user name as owner. Reload re-reads the wrapped object
 * from disk and refreshes the cached name and deprecation fields, and it logs a failure instead of
 * throwing. Equality is by ID, which is built from locale ID, definition type, data type and name.
 */
using System;
using FendeVel.Framework.Logging;
using System.Reflection;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class Definition : IQKBDefinition
    {
        /// <summary>
        /// Logger named after this class's namespace.
        /// </summary>
        private static readonly FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        
        /// <summary>
        /// The wrapped object; PPModel returns this same instance.
        /// </summary>
        internal FendeVel.BlueFusionPP.Definition ppDef;

        private string name;

        public Definition(FendeVel.BlueFusionPP.Definition ppDef, IQKBLocale locale, IQKBDataType dataType, QKBDefinitionTypes defType)
        {
            this.ppDef = ppDef;
            this.name = ppDef.GetName();
            this.Locale = locale;
            this.DataType = dataType;
            this.DefType = defType;
            // Passing false reads the deprecation state without changing the owner, so creating a
            // wrapper leaves the stored owner untouched.
            this.UpdateDeprecate(false);
        }

        private void UpdateOwner()
        {
            this.Owner = System.Environment.UserName;
        }

        private void UpdateDeprecate(bool needUpdateOwner)
        {
            string deprecateReplacement = null;
            // GetDeprecated returns the flag and fills in the replacement name through the ref
            // argument.
            this.IsDeprecate = this.ppDef.GetDeprecated(ref deprecateReplacement);
            this.DeprecateReplacement = deprecateReplacement;
            if (needUpdateOwner)
            {
                this.UpdateOwner();
            }
        }

        internal void Deprecate(string replacement)
        {
            // A null replacement is stored as an empty string.
            this.ppDef.SetDeprecated(true, replacement == null ? string.Empty : replacement);
            this.UpdateDeprecate(true);
        }

        internal void UndoDeprecate()
        {
            this.ppDef.SetDeprecated(false, string.Empty);
            this.UpdateDeprecate(true);
        }
#region IQKBDefinition Members

        public IQKBDataType DataType
        {
            get;
            private set;
        }

        public QKBDefinitionTypes DefType
        {
            get;
            private set;
        }


        public string DeprecateReplacement
        {
            get;
            private set;
        }

        public bool IsDeprecate
        {
            get;
            private set;
        }

        public object PPModel
        {
            get { return this.ppDef; }
        }

        public bool IsNewDupped
        {
            get;
            set;
        }
#endregion

        #region IQKBEntity Members
        public bool IsLockedByThisProcess
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsLockedByAnotherProcess
        {
            get { throw new NotImplementedException(); }
        }

        public bool Lock()
        {
            throw new NotImplementedException();
        }

        public bool Unlock()
        {
            throw new NotImplementedException();
        }

        public IQKBLocale Locale
        {
            get;
            private set;
        }

        public bool IsRemovable
        {
            // A definition can be removed only when the wrapped object allows it and its locale is
            // not read-only.
            get { return this.ppDef.CanBeRemoved() && !this.IsReadOnly; }
        }

        public bool IsReadOnly
        {
            get
            {
                return this.Locale.IsReadOnly;
            }
        }

        public bool IsLocked
        {
            get { return false; }
        }

        public string Owner
        {
            get
            {
                return ppDef.GetOwner();
            }
            set
            {
                ppDef.SetOwner(value);
            }
        }

        public void Reload()
        {
            try
            {
                ppDef.ReloadFromDisk();
                name = ppDef.GetName();
                // Assigning Owner writes the value that was just read back through SetOwner.
                Owner = ppDef.GetOwner();
                string replacement = null;
                IsDeprecate = ppDef.GetDeprecated(ref replacement);
                DeprecateReplacement = replacement;
            }
            catch (Exception e)
            {
                // BFExceptionSingle carries its text in GetMessage; all other exceptions use
                // Message.
                string msg = e is BFExceptionSingle ? ((BFExceptionSingle)e).GetMessage() : e.Message;
                log.ErrorFormat("Exception {0} when relaod definition {1}", msg, this.Name);
            }
        }

        public void Save()
        {
            throw new NotImplementedException();
        }

        public void SaveAs(string newName)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IEntity Members

        public string Name
        {
            get { return name; }
            set
            {
                // Compares with the cached name first. The wrapped object is written only if its
                // own name differs, and the cached name is then re-read from it so that it holds
                // what the object accepted.
                if (name != value)
                {
                    if (!ppDef.GetName().Equals(value))
                    {
                        ppDef.SetName(value);
                    }
                    name = ppDef.GetName();
                    this.UpdateOwner();
                }
            }
        }

        public string Type
        {
            get { return "Definition"; }
        }


        public string ID
        {
            // The enum and the data type join through their string forms; two definitions with the
            // same ID are equal in Equals below.
            get { return this.Locale.ID + this.DefType + this.DataType + this.Name; }
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj != null && obj is IQKBDefinition)
            {
                return this.ID == (obj as IQKBDefinition).ID;
            }

            // Anything that is not an IQKBDefinition falls back to reference equality.
            return base.Equals(obj);
        }
        
    }
}
