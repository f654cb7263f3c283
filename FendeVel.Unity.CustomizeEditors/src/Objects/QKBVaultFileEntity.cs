/*
 * Immutable description of a vault file whose ID joins its locale ISO name, type, short name and
 * name.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class QKBVaultFileEntity : IQKBVaultFileEntity
    {
        #region Constructors

        public QKBVaultFileEntity(string name, string type, string shortName, string localeISOName)
        {
            Name = name;
            Type = type;
            ShortName = shortName;
            LocaleISOName = localeISOName;
        }

        #endregion

        #region IQKBVaultFileItem Members

        public string Name { get; private set; }

        public string Type { get; private set; }

        public string ID
        {
            get
            {
                // Parts are joined with double colons in that order; for example en-US, Scheme, s1
                // and Main give en-US::Scheme::s1::Main.
                return string.Format("{0}::{1}::{2}::{3}", LocaleISOName, Type, ShortName, Name);
            }
        }

        public string ShortName { get; private set; }

        public string LocaleISOName { get; private set; } 

        #endregion
    }
}
