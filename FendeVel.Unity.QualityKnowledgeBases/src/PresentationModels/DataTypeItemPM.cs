/*
 * Presents one data type as a lazily expanded tree-grid row whose children are its definitions.
 * The constructor keeps the given definition list by reference, and LoadChildren hands that same
 * list to the base class, which builds one DefinitionItemPM per entry through CreateChildPM when
 * the row is populated. AddDefinition and RemoveDefinition edit that list and, once child rows
 * exist, the ChildPMs collection too, so the list and the visible rows stay matched. Name, Type,
 * Locale and the override state are read from Model on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FendeVel.Unity.Common.Interfaces;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;
using FendeVel.Unity.Common.PresentationModels.Wizard.WizardControl;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Wizard;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.QualityKnowledgeBases.Factories;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    /// <summary>
	/// DataType item. It contains child definition items.
	/// </summary>
	/// <remarks>
	/// For increase performance it initially model just definitions count.
	/// Child pms are lazy initializing.
	/// </remarks>
	public class DataTypeItemPM : AbstractTreeGridItemPM<IQKBDefinition>, IEntity
    {
        /// <summary>
        /// Shared with the base class through LoadChildren, so entries added or removed before the
        /// row is populated appear on first expansion.
        /// </summary>
        internal IList<IQKBDefinition> children;

        IQKBIconService svcIcon;

        public IQKBDataType Model { get; private set; }

        public override string Name
        {
            get { return Model.Name; }
        }

        public string Type
        {
            get { return Model.Type; }
        }

        public IQKBLocale Locale
        {
            get { return Model.Locale; }
        }

        string overridenby;
        public bool IsOverride
        {
            get { return Model.OverriddenBy != null; }
        }
        /// <summary>
        /// Reads Model.OverriddenBy.Name without a null check, so callers should consult IsOverride
        /// first.
        /// </summary>
        public string OverridenBy
        {
            get { return Model.OverriddenBy.Name; }
        }

        public string Information
        {
            get
            {
                string information = null;
                if (Model != null && Model.OverriddenBy != null)
                {
                    if (Model.OverriddenBy is QKBDataType)
                    {
                        information = (Model as QKBDataType).Information;
                    }
                }
                return information;
            }
        }

        /// <summary>
        /// Passes a null parent to the base, making this a top-level row; children must be non-null
        /// because its Count is read at once.
        /// </summary>
        public DataTypeItemPM(IQKBIconService svcIcon, IQKBDataType qdt, IList<IQKBDefinition> children)
            : base(null)
        {
            this.svcIcon = svcIcon;
            Model = qdt;
            this.children = children;
            // Expandability is set at construction and updated when a definition is added.
            IsExpandable = this.children.Count != 0;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so edits made through AddDefinition and
        /// RemoveDefinition are seen by any later load.
        /// </summary>
        protected override IList<IQKBDefinition> LoadChildren()
        {
            return children;
        }

        protected override ITreeGridItemPM CreateChildPM(IQKBDefinition child)
        {
            return new DefinitionItemPM(svcIcon, child, this);
        }

        /// <summary>
        /// Marks the row expandable even if it started empty; a child row is built here only when
        /// rows already exist, otherwise the first expansion builds it from children.
        /// </summary>
        public void AddDefinition(IQKBDefinition newDef)
        {
            children.Add(newDef);
            IsExpandable = true;
            if (IsPopulated)
            {
                ChildPMs.Add(CreateChildPM(newDef));
            }
        }

        /// <summary>
        /// Matches by ID, not by reference. When populated, the row is found among ChildPMs and its
        /// own Model is removed from children, relying on that instance being the one stored there.
        /// SingleOrDefault throws if two entries share the ID, and no match leaves everything
        /// unchanged.
        /// </summary>
        public void RemoveDefinition(IQKBDefinition newDef)
        {
            if (IsPopulated)
            {
                DefinitionItemPM dipm = ChildPMs.SingleOrDefault(i => (i as DefinitionItemPM).Model.ID == newDef.ID) as DefinitionItemPM;
                if (dipm != null)
                {
                    children.Remove(dipm.Model);
                    ChildPMs.Remove(dipm);
                }
            }
            else
            {
                IQKBDefinition toRemove = children.SingleOrDefault(i => i.ID == newDef.ID);
                if (toRemove != null)
                {
                    children.Remove(toRemove);
                }
            }
        }
    }
}
