/*
 * Wraps a DefinitionItemPM for export lists, forwarding its identifying properties and adding a
 * Hidden flag. Two wrappers are equal when their definition type, name and locale agree, so
 * separate wrapper objects around the same definition match in collections and lookups. The hash
 * comes from ID, a string built from the same three values, which keeps hashing consistent with
 * Equals. Owner and the persistence members throw NotSupportedException.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using System.Windows.Data;
using System.Windows.Media;
using FendeVel.Unity.QualityKnowledgeBases.Converters;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    /// <summary>
    /// Same behaviour as ExportDefPM under a separate type name.
    /// </summary>
    public class AvailExportDefPM : ExportDefPM
    {
        public AvailExportDefPM(DefinitionItemPM def)
            : base(def)
        {

        }
    }

    public class ExportDefPM : IQKBEntity
    {
        #region Memebers
        DefinitionItemPM _def;

        static DefTypeToStringConverter defTypeConverter = new DefTypeToStringConverter();

        /// <summary>
        /// Starts false in the constructor.
        /// </summary>
        public bool Hidden { get; set; }

        public ImageSource Icon { get; private set; }

        public string Name
        {
            get
            {
                return _def.Name;
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public IQKBDataType DataType
        {
            get
            {
                return _def.DataType;
            }
        }

        public string DataTypeName
        {
            get
            {
                return DataType.Name;
            }
        }
        public string Type
        {
            get
            {
                return _def.Type;
            }
        }
        public IQKBLocale Locale
        {
            get
            {
                return _def.Locale;
            }
        }

        public string LocaleName
        {
            get
            {
                return _def.Locale.Name;
            }
        }

        public QKBDefinitionTypes DefType
        {
            get
            {
                return _def.DefType;
            }
        }

        public string DefTypeName
        {
            get { return defTypeConverter.Convert(_def.DefType, null, null, null).ToString(); }
        }

        public DefinitionItemPM Base
        {
            get { return _def; }
        }

        public bool IsDeprecate
        {
            get { return _def.IsDeprecate; }
        }
        #endregion

        #region Constructors.

        public ExportDefPM(DefinitionItemPM def)
        {
            _def = def;
            Hidden = false;
        }
        #endregion
        #region Overrid functions

        /// <summary>
        /// WPF uses BindingOperations.DisconnectedSource as the item of detached containers;
        /// answering false keeps that sentinel from matching. Other ExportDefPM objects compare on
        /// DefType, Name and Locale, with Locale compared by reference through ==; any other object
        /// falls back to reference equality.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == BindingOperations.DisconnectedSource)
            {
                return false;
            }
            bool isEqual = false;
            ExportDefPM tmp = obj as ExportDefPM;
            if (tmp != null)
            {
                if (tmp.DefType == DefType
                    && tmp.Name == Name
                    && tmp.Locale == Locale)
                {
                    isEqual = true;
                }
            }
            else
            {
                isEqual = base.Equals(obj);
            }
            return isEqual;
        }

        /// <summary>
        /// Equal wrappers share DefType, Name and the same Locale object, so their ID strings and
        /// therefore their hashes match.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion

        #region IQKBEntity members
        public bool IsReadOnly
        {
            get
            {
                return _def.IsReadOnly;
            }
        }

        public bool IsLocked
        {
            get { return _def.IsLocked; }
        }

        /// <summary>
        /// Always true, whatever the wrapped definition reports.
        /// </summary>
        public bool IsRemovable { get { return true; } }

        /// <summary>
        /// Concatenates without separators: the DefType name, Name, then the string form of Locale.
        /// </summary>
        public string ID
        {
            get { return DefType.ToString() + Name + Locale; }
        }

        public string Owner
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public void Reload()
        {
            throw new NotSupportedException();
        }

        public void Save()
        {
            throw new NotSupportedException();
        }

        public void SaveAs(string newName)
        {
            throw new NotSupportedException();
        }
        #endregion
        #region IEntity members

        /// <summary>
        /// Always null; the wrapped definition's Information is not passed through.
        /// </summary>
        public string Information
        {
            get { return null; }
        }

        #endregion
    }

}
