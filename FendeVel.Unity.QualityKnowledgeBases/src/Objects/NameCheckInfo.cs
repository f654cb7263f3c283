/*
 * Pairs an entity type with an entity name, both plain settable strings with no checks.
 */
using FendeVel.Unity.QualityKnowledgeBases.Services;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class NameCheckInfo
    {
        public string EntityType
        {
            get;
            set;
        }

        public string EntityName
        {
            get;
            set;
        }
    }
}
