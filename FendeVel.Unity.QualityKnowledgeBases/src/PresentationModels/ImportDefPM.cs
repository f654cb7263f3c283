using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    /// <summary>Presentation Model for Import Dependencies</summary>
    public class ImportDefPM: IEntity
    {
        #region Constructor & Destructor
        /// <summary>Constructor</summary>
        public ImportDefPM()
        {
        }
         #endregion

        #region Public Properties
        /// <summary>Get ID.</summary>
        public string ID
        {
            get
            {
                // Type, name and locale are joined, with null counted as empty. Equal items
                // therefore get equal IDs and equal hash codes.
                return this.DefType.ToString() + (this.Name ?? string.Empty) + (this.Locale ?? string.Empty); }
        }

        /// <summary>Get/set Name.</summary>
        public string Name { get; set; }

        /// <summary>Get Type.</summary>
        public string Type 
        { 
            get { return "Definition"; }
        }

        /// <summary>Get/set Type.</summary>
        public QKBDefinitionTypes DefType { get; set; }

        /// <summary>Get/set Locale.</summary>
        public string Locale { get; set; }

        /// <summary>Get/set Flag for selected.</summary>
        public bool ExplicitlySelected { get; set; }

        /// <summary>Get description of change.</summary>
        public string ExplicitlySelectedReason 
        {
            get { return ExplicitlySelected ? Resources.ExplicitlySelected : Resources.Dependency; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Equality uses type, name and locale only; whether the item is explicit or a dependency
        /// is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool isEqual = false;
            // A safe cast, so a non-ImportDefPM argument yields null rather than throwing.
            ImportDefPM other = obj as ImportDefPM;
            if (other != null)
            {
                if (other.DefType == this.DefType
                    && other.Name == this.Name
                    && other.Locale == this.Locale)
                {
                    isEqual = true;
                }
            }
            else
            {
                // Reached for a null argument or an argument of another type.
                isEqual = base.Equals(obj);
            }

            return isEqual;
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
        #endregion
    }
}
