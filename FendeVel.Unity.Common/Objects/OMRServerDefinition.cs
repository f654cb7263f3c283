/*
 * A settable server definition: type, name, address, port, domain, description and sign-in type.
 */
namespace FendeVel.Unity.Common.Objects
{
    public class OMRServerDefinition : IOMRServerDefinition
    {
        public OMRServerDefinitionType Type { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Domain { get; set; }
        public string Description { get; set; }
        public OMRAuthenticationType AuthenticationType { get; set; }

        public override string ToString()
        {
            // Joins fields as Key=value pairs with '|' and leaves Description out; null strings
            // show empty, e.g.
            // Type=FederationServer|Name=a|Server=h|Port=80|Domain=|AuthenticationType=UserNamePassword.
            return string.Format("Type={0}|Name={1}|Server={2}|Port={3}|Domain={4}|AuthenticationType={5}", Type, Name, Server, Port, Domain, AuthenticationType);
        }
    }
}
