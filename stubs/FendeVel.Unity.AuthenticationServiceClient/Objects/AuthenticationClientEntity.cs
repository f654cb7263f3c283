// Stand-in for the authentication server client library: the entity and subject info records it hands back.
namespace FendeVel.Unity.AuthenticationServiceClient.Objects
{
    public class AuthenticationClientEntity : IAuthenticationClientEntity
    {
        public AuthenticationClientEntity(string id, string name, string type, string description)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            this.description = description;
        }

        public string id { get; private set; }
        public string name { get; private set; }
        public string type { get; private set; }
        public string description { get; private set; }
    }

    public class AuthenticationSubjectInfo : IAuthenticationSubjectInfo
    {
        public AuthenticationSubjectInfo(string resolvedIdentity, string name, string description, bool isAdmin)
        {
            this.resolvedIdentity = resolvedIdentity;
            this.name = name;
            this.description = description;
            this.isAdmin = isAdmin;
        }

        public string resolvedIdentity { get; private set; }
        public string name { get; private set; }
        public string description { get; private set; }
        public bool isAdmin { get; private set; }
    }
}
