/*
 * Pairs a locale name with a file name, both plain settable strings.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class NameCheckDuplicateInfo
    {
        public string Locale
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }
    }
}
