/*
 * Loads the DISCommServer definitions from the injected definitions service into a private
 * in-memory list, building one DMSDefinition per definition with the container. Servers, Find and
 * Contains only read that list, so they see nothing until LoadServers has run. Each reload
 * replaces the earlier contents.
 */
using FendeVel.Framework.Logging;

using FendeVel.Unity.DotNetDISCommClient;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;

using Microsoft.Practices.Unity;

using System;
using System.Collections.Generic;
using System.Reflection;

using dmsClient = FendeVel.Unity.DotNetDISCommClient.DISCommClient;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.IntegrationServers.Services
{
    public class ManagementServerDefinitionsService : IManagementServerDefinitionsService
    {
        private IOMRServerDefinitionsService _service;
        private IUnityContainer _container;

        // Obtain a logger instance
        private ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// This list is filled only by LoadServers. Servers returns this same instance, so a caller
        /// holding it sees later reloads.
        /// </summary>
        private List<IISEntity> _servers = new List<IISEntity>();

        public ManagementServerDefinitionsService(IOMRServerDefinitionsService service, IUnityContainer container)
        {
            _service = service;
            _container = container;
        }

        #region IManagementServerDefinitionsService Members

        public List<IISEntity> Servers
        {
            get { return _servers; }
        }

        public bool Contains(string name)
        {
            return Find(name) != null;
        }

        /// <summary>
        /// The list is cleared before the fetch, so when the service returns null the list stays
        /// empty and false is returned. Definitions with duplicate names are all kept.
        /// </summary>
        public bool LoadServers()
        {
            // Clear any existing servers we have in the list
            _servers.Clear();

            List<IOMRServerDefinition> definitions = _service.GetDefinitions(OMRServerDefinitionType.DISCommServer);
            bool isSuccessful = definitions != null;

            if (isSuccessful)
            {
                // Add new entity objects to our list for each entry in the file
                foreach (IOMRServerDefinition entry in definitions)
                {
                    DMSDefinition entity;
                    entity = new DMSDefinition(_container);
                    entity.Name = entry.Name;
                    entity.Port = entry.Port;
                    entity.Server = entry.Server;
                    entity.Domain = entry.Domain;
                    entity.Description = entry.Description;
                    // The flag is true only for the ExternalCredentials authentication type; any
                    // other type gives false.
                    entity.RequiresGARRETRAToken = entry.AuthenticationType == OMRAuthenticationType.ExternalCredentials;
                    // Add each server definition entity to our list
                    _servers.Add(entity);
                }
            }

            return isSuccessful;
        }
        
        public IISEntity Find(string name)
        {
            foreach (IISEntity entity in _servers)
            {
                // Passing true makes the compare ignore case, so "Prod" matches "prod". The first
                // match in load order wins.
                if (String.Compare(name, entity.Name, true) == 0)
                {
                    return entity;
                }
            }

            // If we reach this, we did not find the item
            return null;
        }



        #endregion
    }
}
