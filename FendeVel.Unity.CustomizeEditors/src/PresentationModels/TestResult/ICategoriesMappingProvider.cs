/*
 * Holds a settable list of AbbrevDescInfo entries covering all categories.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    public interface ICategoriesMappingProvider
    {
        IList<AbbrevDescInfo> AllCategories
        {
            get;
            set;
        }
    }
}
