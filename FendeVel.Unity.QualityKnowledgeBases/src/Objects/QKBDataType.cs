using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// Class used to wrap Blue Fuion PP Datatype objects.
    /// </summary>
    public class QKBDataType : IQKBDataType
    {
        private static readonly Framework.Logging.ILog log = Framework.Logging.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// An QKBDataType object that represents "(All) Datatypes".
        /// </summary>
        public static QKBDataType AllDataType = new QKBDataType();

        /// <summary>
        /// Null only on AllDataType, which is built by the private constructor; members that touch
        /// ppDatatype without a check throw for that instance.
        /// </summary>
        internal global::FendeVel.BlueFusionPP.Datatype ppDatatype;
        private IQKBEntity overridenby;

        /// <summary>
        /// Builds the single "(All) Datatypes" placeholder; it has no locale and no wrapped
        /// datatype.
        /// </summary>
        private QKBDataType()
        {
            this.Name = Resources.AllDataTypesName;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="locale">Locale for this datatype.</param>
        /// <param name="ppdt">A Datatype object.</param>
        public QKBDataType(IQKBLocale locale, Datatype ppdt)
        {
            this.ppDatatype = ppdt;
            this.Name = ppdt.GetName();
            this.Locale = locale;
        }

        /// <summary>
        /// Add a token to this datatype
        /// </summary>
        /// <param name="newToken"></param>
        public void AddToken(string newToken)
        {
            this.ppDatatype.AddToken(newToken);
        }

        /// <summary>
        /// Remove a token from this datatype.
        /// </summary>
        /// <param name="token"></param>
        public void RemoveToken(string token)
        {
            // SingleOrDefault throws if more than one token shares the name; a missing name gives
            // null, so the call does nothing.
            Token delToken = this.ppDatatype.GetTokens().SingleOrDefault(p => p.GetName() == token);
            // Tokens that report they cannot be removed are left in place with no error.
            if (delToken != null && delToken.GetCanBeRemoved())
            {
                this.ppDatatype.RemoveToken(delToken);
            }
        }

        /// <summary>
        /// Set new name for this datatype.
        /// </summary>
        /// <param name="name"></param>
        public void SetNewName(string name)
        {
            // Only the wrapped datatype is renamed; Name keeps the old value, so ID and ToString
            // stay the same until the object is rebuilt.
            this.ppDatatype.SetName(name);
        }

        /// <summary>
        /// Tokens belong to this datatype.
        /// </summary>
        public IList<IQKBToken> Tokens
        {
            get 
            {
                IList<IQKBToken> tokens = null;
                // Gives null rather than an empty list for AllDataType, so callers must check for
                // null.
                if (this.ppDatatype != null)
                {
                    // Each read builds fresh QKBToken wrappers, so edits to one returned list are
                    // not seen by the next read.
                    tokens = this.ppDatatype.GetTokens().Select(t => new QKBToken(t)).ToList<IQKBToken>();
                }
                return tokens;
            }
        }

        /// <summary>
        /// Entity that has overrided this entity.
        /// </summary>
        public IQKBEntity OverriddenBy
        {
            get { return overridenby; }
            internal set { overridenby = value; }
        }

        /// <summary>
        /// Retrieves the overriddy information.
        /// </summary>
        public string Information
        {
            get 
            {
                string info = null;
                if (OverriddenBy != null)
                {
                    // Uses the overriding entity's locale in the message, not this datatype's own
                    // locale.
                    info = string.Format(Resources.DataTypeOverriddenInfoFmt, this.OverriddenBy.Locale);
                }
                return info;
            }
        }

        /// <summary>
        /// Whether this entity is locked by current record manger.
        /// </summary>
        public bool IsLockedByThisProcess
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Whether this entity is locked by another record manager.
        /// </summary>
        public bool IsLockedByAnotherProcess
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Try lock this entity.
        /// </summary>
        /// <returns></returns>
        public bool Lock()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Try unlock this entity.
        /// </summary>
        /// <returns></returns>
        public bool Unlock()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Can this item be removed.
        /// </summary>
        public bool IsRemovable
        {
            get { return this.ppDatatype.CanBeRemoved(); }
        }

        /// <summary>
        /// Locale this datatype belongs to.
        /// </summary>
        public IQKBLocale Locale { get; private set; }

        /// <summary>
        /// Whether this entity is locked.
        /// </summary>
        public bool IsLocked
        {
            get { return false; }
        }

        /// <summary>
        /// Whether this entity is readonly.
        /// </summary>
        public bool IsReadOnly
        {
            get 
            {
                // Checked first because AllDataType has no Locale to ask.
                if (this == AllDataType)
                {
                    return true;
                }
                return this.Locale.IsReadOnly;
            }
        }

        /// <summary>
        /// Name of datatype.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Type of datatype.
        /// </summary>
        public string Type 
        {
            get { return QKBEntityTypes.DataType; }
        }

        /// <summary>
        /// User who locked this entity.
        /// </summary>
        public string Owner
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// ID of this datatype.
        /// </summary>
        public string ID 
        {
            get 
            { 
                if(this == AllDataType)
                {
                    return this.Name;
                }
                // Locale ID followed by the name with no separator, so the ID changes when the
                // name changes.
                return this.Locale.ID + this.Name; 
            }
        }

        /// <summary>
        /// Reload the entity from database.
        /// </summary>
        public void Reload()
        {
            this.ppDatatype.ReloadFromDisk();
        }

        /// <summary>
        /// Save the entity.
        /// </summary>
        public void Save()
        {
            this.ppDatatype.Save();
        }

        /// <summary>
        /// Save a copy of this entity with new name.
        /// </summary>
        /// <param name="newName"></param>
        public void SaveAs(string newName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Name of datatype.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Whether this datatype equals to another object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality goes by ID only; GetHashCode uses the same ID, so hashed collections
            // treat equal datatypes as the same key.
            return (obj is IQKBDataType) && this.ID == (obj as IQKBDataType).ID;
        }

        /// <summary>
        /// Hash code of this datatype, based on its ID.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            string id = this.ID;
            return id == null ? 0 : id.GetHashCode();
        }
    }
}
