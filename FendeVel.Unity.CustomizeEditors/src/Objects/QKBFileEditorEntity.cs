/*
 * A QKB file entity with settable descriptive properties and a locale. Its save, reload and
 * dispose members do nothing, IsRemovable is always true, and IsReadOnly and IsLocked are always
 * false.
 */
using System;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class QKBFileEditorEntity : IQKBFileEditorEntity
    {
        #region Constructors

        /// <summary>
        /// Leaves Type null; only the string overload or a derived class sets it.
        /// </summary>
        public QKBFileEditorEntity()
        {
        }

        public QKBFileEditorEntity(string type)
        {
            this.Type = type;
        }

        #endregion Constructors

        #region IQKBFileEditorEntity Members

        public string ShortName { get; set; }

        public string FilePath { get; set; }

        public string Description { get; set; }

        public IQKBLocale Locale { get; set; }

        public bool IsRemovable
        {
            get { return true; }
        }
        #endregion

        #region IQKBEntity Members
        public string Name { get; set; }

        public string Type { get; protected set; }

        /// <summary>
        /// Joins the locale's ID, Type and Name with no separator. Locale must be set first,
        /// because reading Locale.ID on a null Locale throws.
        /// </summary>
        public string ID
        {
            get { return Locale.ID + Type + Name; }
        }

        #endregion

        #region IQKBEntity Members


        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsLocked
        {
            get { return false; }
        }

        public string Owner { get; set; }

        #endregion


        #region IQKBObject Members

        public void Reload()
        {
        }

        public void Save()
        {
        }

        public void SaveAs(string name)
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
