/*
 * DMSEntity subtype for connection files that adds a temporary path and a saved connection name,
 * which CreateConnectionFileEntity sets.
 */
using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    internal class DMSConnectionEntity : DMSEntity, IDMSConnectionEntity
    {

        public DMSConnectionEntity(IUnityContainer container)
            : base(container)
        {
        }

        public string TempPath { get; set; }
        public string SaveConnectionName { get; set; }

        public bool HasSavedConnection
        {
            // Only null means no saved connection; an empty name still counts as saved.
            get { return SaveConnectionName != null; }
        }

        // for debugging/tracing
        public override string ToString()
        {
            return string.Format("{0}|TempPath={1}|SaveConnectionName={2}|HasSavedConnection={3}", base.ToString(), TempPath, SaveConnectionName, HasSavedConnection);
        }
    }
}
