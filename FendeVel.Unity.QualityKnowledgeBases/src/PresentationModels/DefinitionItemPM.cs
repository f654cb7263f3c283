/*
 * Wraps one definition as a leaf row of the tree grid and as a list item. Most properties read
 * through the qdef field, which is the model cast to Definition, so a model of another type leaves
 * those reads failing. Operations that change the definition, such as renaming and deprecation,
 * call into it and then raise change notifications for every property derived from the changed
 * state. The override text is the only state held here and can be set only from within the
 * assembly; the persistence members of IQKBEntity throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Interfaces;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.PresentationModels.Wizard.WizardControl;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Wizard;
using FendeVel.Unity.QualityKnowledgeBases.Factories;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.QualityKnowledgeBases.Converters;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    /// <summary>
    /// Item of definition list.
    /// </summary>
    public class DefinitionItemPM : AbstractTreeGridItemPM<IEntity>, IQKBEntity, IListItemPM<IQKBDefinition>
    {

        public override string Name
        {
            get
            {
                return qdef.Name;
            }
            // Writes and notifies only when the value differs; Owner is announced after a rename
            // as well as Name.
            set
            {
                if (qdef.Name != value)
                {
                    qdef.Name = value;
                    UpdateName();
                    UpdateOwner();
                }
            }
        }

        public void UpdateOwner()
        {
            FirePropertyChanged("Owner");
        }

        public void UpdateName()
        {
            FirePropertyChanged("Name");
        }

        public void UpdateIsLocked()
        {
            FirePropertyChanged("IsLocked");
        }

        public void UpdateIsDeprecate()
        {
            FirePropertyChanged("IsDeprecate");
        }

        /// <summary>
        /// The same object as Model held as the concrete Definition type; null when the model is of
        /// another type.
        /// </summary>
        Definition qdef;

        #region IEntity memebers


        public IQKBDataType DataType
        {
            get { return qdef.DataType; }
        }
        public string DataTypeName
        {
            get { return DataType.Name; }
        }
        public string Type
        {
            get { return "Definition"; }
        }
        public IQKBLocale Locale
        {
            get { return qdef.Locale; }
        }
        public string LocaleName
        {
            get { return Locale.Name; }
        }
        public QKBDefinitionTypes DefType
        {
            get { return qdef.DefType; }
        }
        /// <summary>
        /// Formats through the shared static converter with no target type, parameter or culture,
        /// then takes ToString of the result.
        /// </summary>
        public string DefTypeName
        {
            get
            {
                return defTypeConverter.Convert(qdef.DefType, null, null, null).ToString();
            }
        }

        string overridenby;
        public bool IsOverride
        {
            get { return OverridenBy != null; }
        }
        public string OverridenBy
        {
            get
            {
                return overridenby;
            }
            // Also raises IsOverride and Information, since both are computed from this value.
            internal set
            {
                overridenby = value;
                FirePropertyChanged("OverridenBy");
                FirePropertyChanged("IsOverride");
                FirePropertyChanged("Information");
            }
        }

        public bool IsDeprecate
        {
            get { return qdef.IsDeprecate; }
        }

        public bool IsRemovable
        {
            get { return qdef.IsRemovable; }
        }

        public bool IsLocked
        {
            get { return qdef.IsLocked; }
        }

        public string Owner
        {
            get
            {
                return qdef.Owner;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        static DefTypeToStringConverter defTypeConverter = new DefTypeToStringConverter();

        /// <summary>
        /// Joins up to two messages with a newline: the override text when OverridenBy is set, then
        /// the deprecation text, which names DeprecateReplacement when one is present. Example:
        /// overridden by "B" and deprecated with replacement "C" yields the formatted override
        /// line, a newline, then the formatted replacement line; with neither condition the result
        /// is null.
        /// </summary>
        public string Information
        {
            get
            {
                string information = null;
                if (IsOverride)
                {
                    information = string.Format(Resources.DefinitionOverriddenInfoFmt, OverridenBy);
                }
                if (IsDeprecate)
                {
                    string deprecateInfo = string.IsNullOrEmpty(DeprecateReplacement)
                                               ? Resources.DefinitionDeprecatedInfo
                                               : string.Format(Resources.DefinitionDeprecatedInfoFmt, DeprecateReplacement);
                    information = information == null ? deprecateInfo : information + "\n" + deprecateInfo;
                }
                return information;
            }
        }

        public string DeprecateReplacement
        {
            get { return qdef.DeprecateReplacement; }
        }

        public bool IsReadOnly
        {
            get
            {
                return qdef.IsReadOnly;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        public IQKBDefinition Model { get; private set; }

        /// <summary>
        /// Also sets base.IsExpandable to false, so code reading the base property agrees with the
        /// hiding property below.
        /// </summary>
        public DefinitionItemPM(IQKBIconService svcIcon, IQKBDefinition qdef, ITreeGridItemPM parent = null)
            : base(parent)
        {
            Model = qdef;
            this.qdef = qdef as Definition;
            base.IsExpandable = false;
        }

    #region BOILERPLATE
    #region ITreeGridEntity memebers.

    /// <summary>
    /// Always see it as an nonExpendable.
    /// </summary>
    public bool IsExpandable
    {
        // Hides the base property instead of overriding it, so code typed as the base class reads
        // base.IsExpandable, which the constructor sets to false.
        get { return false; }
    }
    #endregion

    /// <summary>
    /// A leaf has nothing to load, so both child hooks return null.
    /// </summary>
    protected override IList<IEntity> LoadChildren()
    {
        return null;
    }

    protected override ITreeGridItemPM CreateChildPM(IEntity child)
    {
        return null;
    }
    #endregion

    /// <summary>
    /// Comma-separated summary: name, deprecation and lock flags, the plural type name from
    /// DefinitionsListPM, data type name and locale name.
    /// </summary>
    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", Name, IsDeprecate, IsLocked, DefinitionsListPM.GetTypeNamePlural(DefType), DataTypeName, LocaleName);
    }

    #region Functions of operations
    /// <summary>
    /// Changes the definition first, then UpdateProperty refreshes the bound values that depend on
    /// deprecation state.
    /// </summary>
    public void Deprecate(string replacement)
    {
        qdef.Deprecate(replacement);
        UpdateProperty();
    }

    public void UndoDeprecae()
    {
        qdef.UndoDeprecate();
        UpdateProperty();
    }

    /// <summary>
    /// Owner is raised with the deprecation fields, so bindings to it re-read whenever deprecation
    /// changes.
    /// </summary>
    private void UpdateProperty()
    {
        FirePropertyChanged("Owner");
        FirePropertyChanged("IsDeprecate");
        FirePropertyChanged("DeprecateReplacement");
        FirePropertyChanged("Information");
    }

    #endregion

    #region IQKBEntity memebers.

    /// <summary>
    /// This item cannot reload or save itself; Reload, Save and SaveAs all throw
    /// NotSupportedException.
    /// </summary>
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
}
}
