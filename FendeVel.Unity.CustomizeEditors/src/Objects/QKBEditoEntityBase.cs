/*
 * Base implementation of the common IQKBEditorEntity properties, with the QKB path taken at
 * construction and Type settable only by derived classes.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    /// <summary>
    /// Provide IQKBEditorEntity gerneral properties implementation
    /// </summary>
    public class QKBEditoEntityBase : IQKBEditorEntity
    {
        public QKBEditoEntityBase(string qkbPath)
        {
            this.QKBPath = qkbPath;
        }

        #region IQKBEditorProperties Members

        public string QKBPath { get; set; }

        public string ShortName { get; set; }

        public string FilePath { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Locale { get; set; }

        public string Type { get; protected set; }

        /// <summary>
        /// Concatenated with no separator: Type Scheme and FilePath a.sch give Schemea.sch, and a
        /// null part adds nothing.
        /// </summary>
        public string ID { get { return Type + FilePath; } }

        #endregion
    }
}
