// Stand-in for the authentication server itself: an in-memory directory that holds only what a caller puts in
// (users with their passwords, groups, domains, shared logins, group members and shared-login consumers).
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.AuthenticationServiceClient.Objects;

namespace FendeVel.Unity.AuthenticationServiceClient
{
    public class AuthenticationServerDirectory
    {
        public const string SubjectType = "Subject";
        public const string GroupType = "Group";
        public const string DomainType = "Domain";
        public const string SharedLoginType = "SharedLogin";

        private readonly List<IAuthenticationClientEntity> _entities = new List<IAuthenticationClientEntity>();
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
        private readonly HashSet<string> _admins = new HashSet<string>();
        private readonly List<KeyValuePair<string, string>> _members = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, string>> _consumers = new List<KeyValuePair<string, string>>();

        /// <summary>The URL this server answers at; the client also takes it as its default URL.</summary>
        public string Url { get; set; }

        public void AddUser(string id, string name, string description, string password, bool isAdmin)
        {
            Add(id, name, SubjectType, description);
            _passwords[id] = password;
            if (isAdmin)
                _admins.Add(id);
        }

        public void AddGroup(string id, string name, string description) { Add(id, name, GroupType, description); }
        public void AddDomain(string id, string name, string description) { Add(id, name, DomainType, description); }
        public void AddSharedLogin(string id, string name, string description) { Add(id, name, SharedLoginType, description); }

        /// <summary>Puts a user or a group into a group.</summary>
        public void AddMember(string groupId, string memberId)
        {
            Get(groupId, GroupType);
            Get(memberId, null);
            _members.Add(new KeyValuePair<string, string>(groupId, memberId));
        }

        /// <summary>Lets a user or a group consume a shared login.</summary>
        public void AddConsumer(string sharedLoginId, string consumerId)
        {
            Get(sharedLoginId, SharedLoginType);
            Get(consumerId, null);
            _consumers.Add(new KeyValuePair<string, string>(sharedLoginId, consumerId));
        }

        internal bool AnswersAt(string url)
        {
            return Url != null && url != null
                && string.Equals(Url.TrimEnd('/'), url.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The user whose ID or name is the login and whose password matches, or null.</summary>
        internal IAuthenticationClientEntity SignIn(string login, string password)
        {
            var user = _entities.FirstOrDefault(e => e.type == SubjectType
                && (e.id == login || string.Equals(e.name, login, StringComparison.OrdinalIgnoreCase)));
            string known;
            if (user == null || !_passwords.TryGetValue(user.id, out known) || known != password)
                return null;
            return user;
        }

        internal bool IsAdmin(string id) { return _admins.Contains(id); }

        internal IList<IAuthenticationClientEntity> OfType(string type)
        {
            return _entities.Where(e => e.type == type).ToList();
        }

        internal IAuthenticationClientEntity Get(string id, string type)
        {
            var entity = _entities.FirstOrDefault(e => e.id == id && (type == null || e.type == type));
            if (entity == null)
                throw new AuthenticationServiceClientException(string.Format("No {0} with ID '{1}'", type ?? "entity", id));
            return entity;
        }

        internal IList<IAuthenticationClientEntity> GroupsOf(string memberId)
        {
            return _members.Where(m => m.Value == memberId).Select(m => Get(m.Key, GroupType)).ToList();
        }

        internal IList<IAuthenticationClientEntity> MembersOf(string groupId)
        {
            Get(groupId, GroupType);
            return _members.Where(m => m.Key == groupId).Select(m => Get(m.Value, null)).ToList();
        }

        internal IList<IAuthenticationClientEntity> SharedLoginsOf(string consumerId)
        {
            return _consumers.Where(c => c.Value == consumerId).Select(c => Get(c.Key, SharedLoginType)).ToList();
        }

        internal IList<IAuthenticationClientEntity> ConsumersOf(string sharedLoginId)
        {
            Get(sharedLoginId, SharedLoginType);
            return _consumers.Where(c => c.Key == sharedLoginId).Select(c => Get(c.Value, null)).ToList();
        }

        private void Add(string id, string name, string type, string description)
        {
            if (_entities.Any(e => e.id == id))
                throw new ArgumentException("An entity with this ID is already held: " + id);
            _entities.Add(new AuthenticationClientEntity(id, name, type, description));
        }
    }
}
