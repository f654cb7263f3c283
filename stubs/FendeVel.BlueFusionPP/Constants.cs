// Stand-in for the native definition engine wrapper: Constants, the engine's limits that the program checks input against.
namespace FendeVel.BlueFusionPP
{
    public static class Constants
    {
        /// <summary>Longest identity value a definition may hold.</summary>
        public const int MAX_CHARS_IDENTITY = 32;

        /// <summary>Longest gender abbreviation a definition may hold.</summary>
        public const int MAX_CHARS_GENDER_ABBREV = 4;

        /// <summary>Longest description or other string value.</summary>
        public const int MAX_CHARS_STRING = 256;

        /// <summary>Longest token separator of a parse token mapping.</summary>
        public const int MAX_CHARS_SEPARATOR = 8;

        /// <summary>Longest separator of an extraction token mapping.</summary>
        public const int MAX_CHARS_EXTRACTION_SEPARATOR = 8;

        /// <summary>Longest separator of a standardization token concatenator.</summary>
        public const int MAX_CHARS_STANDARDIZATION_SEPARATOR = 8;

        /// <summary>Range of a vocabulary's fuzzy lookup threshold.</summary>
        public const uint FUZZY_THRESHOLD_MIN = 0;
        public const uint FUZZY_THRESHOLD_MAX = 100;

        /// <summary>No limit on the number of matches of an extraction pattern.</summary>
        public const uint UNLIMITED = 0;

        /// <summary>Test sensitivities run from 50 to 95 in steps of 5; 85 is the default.</summary>
        public const int SENSITIVITY_MIN = 50;
        public const int SENSITIVITY_MAX = 100;
        public const int SENSITIVITY_DEFAULT = 85;
    }
}
