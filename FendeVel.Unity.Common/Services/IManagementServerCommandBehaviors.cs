/*
 * Declares the commands a management server view can run. Some work on a list of servers or items
 * (expanding, unloading, retrying login, exporting, removing), some on one entity (running it, its
 * WSDL, testing, finding it in the left pane), and ImportFromFile takes no argument.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface IManagementServerCommandBehaviors
    {
        /// <summary>
        /// Typed as object, so the interface puts no limit on what kind of view is attached.
        /// </summary>
        object View { get; set; }
        void Refresh();
        void ExpandAll(IList<IDMSEntity> servers);
        void UnloadProcesses(IList<IDMSEntity> servers);
        void RetryLogin(IList<IDMSEntity> servers);
        void Run(IDMSEntity entity);
        void CreateJobWSDL(IDMSEntity entity);
        void CopyWSDLTo(IDMSEntity entity);
        void TestService(IDMSEntity entity);
        void FindInLeftPane(IDMSEntity pm);
        void ImportFromFile();
        void ImportFromRepository(IDMSEntity entity);
        void ExportAsFile(IList<IDMSEntity> items);
        void ExportToRepository(IList<IDMSEntity> items);
        void Remove(IList<IDMSEntity> items);
    }
}
