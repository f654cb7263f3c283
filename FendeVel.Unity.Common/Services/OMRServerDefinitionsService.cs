/*
 * Reads and parses the whole file on every call; nothing is kept between calls, so edits to the
 * file show at the next call. Each Server element is turned into a definition before the type
 * filter runs. One bad element of any type therefore ends the whole call in the catch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Server definitions kept in an XML file, one element a server:
    /// &lt;ServerDefinitions&gt;&lt;Server Type="DISCommServer" Name="..." Server="host" Port="1234"
    /// Domain="..." Description="..." AuthenticationType="UserNamePassword"/&gt;&lt;/ServerDefinitions&gt;.
    /// The file is the user's application-data folder/FendeVel/ServerDefinitions.xml unless a path
    /// is given. A missing file defines no servers; a file that can't be read gives null.
    /// </summary>
    public class OMRServerDefinitionsService : IOMRServerDefinitionsService
    {
        public OMRServerDefinitionsService()
            : this(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FendeVel"), "ServerDefinitions.xml"))
        {
        }

        public OMRServerDefinitionsService(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public List<IOMRServerDefinition> GetDefinitions(OMRServerDefinitionType type)
        {
            // File.Exists is also false for a null or malformed path, which gives the empty list
            // too.
            if (!File.Exists(FileName))
                return new List<IOMRServerDefinition>();
            try
            {
                // Load fails on malformed XML, and Root is the document element, whose own name is
                // not checked.
                return XDocument.Load(FileName).Root.Elements("Server")
                    .Select(Read)
                    .Where(d => d.Type == type)
                    .Cast<IOMRServerDefinition>()
                    .ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static OMRServerDefinition Read(XElement e)
        {
            return new OMRServerDefinition
            {
                Type = (OMRServerDefinitionType)Enum.Parse(typeof(OMRServerDefinitionType), (string)e.Attribute("Type"), true),
                Name = (string)e.Attribute("Name"),
                Server = (string)e.Attribute("Server"),
                Port = int.Parse((string)e.Attribute("Port"), CultureInfo.InvariantCulture),
                Domain = (string)e.Attribute("Domain"),
                Description = (string)e.Attribute("Description") ?? string.Empty,
                AuthenticationType = e.Attribute("AuthenticationType") == null
                    ? OMRAuthenticationType.UserNamePassword
                    : (OMRAuthenticationType)Enum.Parse(typeof(OMRAuthenticationType), (string)e.Attribute("AuthenticationType"), true)
            };
        }
    }
}
