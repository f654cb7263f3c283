/*
 * Immutable record of an abbreviation with its description and long format text.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class AbbrevDescInfo
    {
        public AbbrevDescInfo(string abbreviation, string description, string longFormat)
        {
            Abbreviation = abbreviation;
            Description = description;
            LongFormat = longFormat;
        }

        public string Abbreviation { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// For external dictionary only
        /// </summary>
        public string LongFormat { get; private set; }

        /// <summary>
        /// Delegates to object's ToString, so the result is the type's full name rather than any
        /// field.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Two instances are equal whenever their Abbreviation strings match, whatever their
        /// Description or LongFormat.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is AbbrevDescInfo) && (this.Abbreviation == ((AbbrevDescInfo)obj).Abbreviation);
        }
    }
}
