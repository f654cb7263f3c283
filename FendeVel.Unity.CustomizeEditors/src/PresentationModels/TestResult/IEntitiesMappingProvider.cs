/*
 * Same shape as the categories provider, but here the settable AbbrevDescInfo list covers all
 * entities.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// entities mapping service provider
    /// </summary>
    public interface IEntitiesMappingProvider
    {
        IList<AbbrevDescInfo> AllEntities
        {
            get;
            set;
        }
    }
}
