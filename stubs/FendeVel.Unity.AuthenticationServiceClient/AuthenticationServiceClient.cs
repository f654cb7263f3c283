// Stand-in for the authentication server client: signs in against an AuthenticationServerDirectory (only a user it
// holds, with that user's password, at the directory's URL) and answers every query from that directory.
using System;
using System.Collections.Generic;
using FendeVel.Unity.AuthenticationServiceClient.Objects;

namespace FendeVel.Unity.AuthenticationServiceClient
{
    public class AuthenticationServiceClient : IAuthenticationServiceClientEx
    {
        private readonly AuthenticationServerDirectory _server;
        private IAuthenticationClientEntity _subject;

        public AuthenticationServiceClient(AuthenticationServerDirectory server)
        {
            _server = server;
        }

        public bool IsInitialized { get { return _subject != null; } }
        public string UserID { get; private set; }
        public string Password { get; private set; }

        public void initialize(string userId, string password)
        {
            if (string.IsNullOrEmpty(_server.Url))
                throw new AuthenticationServiceClientException("No default authentication server is configured");
            initializeWithServerUrl(_server.Url, userId, password);
        }

        public void initialize(IAuthenticationClientLoginCredentials credentials)
        {
            initialize(credentials.userId == null ? null : credentials.userId.Value, credentials.password);
        }

        public void initializeWithServerUrl(string url, string userId, string password)
        {
            uninitialize();
            if (!_server.AnswersAt(url))
                throw new AuthenticationServiceClientException(string.Format("Cannot reach the authentication server at '{0}'", url));
            var subject = _server.SignIn(userId, password);
            if (subject == null)
                throw new AuthenticationServiceClientException(string.Format("Login failed for user '{0}'", userId));
            _subject = subject;
            UserID = userId;
            Password = password;
        }

        public void uninitialize()
        {
            _subject = null;
            UserID = null;
            Password = null;
        }

        public void Dispose()
        {
            uninitialize();
        }

        public IAuthenticationSubjectInfo getSubjectInfo()
        {
            CheckInitialized();
            return new AuthenticationSubjectInfo(_subject.id, _subject.name, _subject.description, _server.IsAdmin(_subject.id));
        }

        public IList<IAuthenticationClientEntity> getSubjects() { CheckInitialized(); return _server.OfType(AuthenticationServerDirectory.SubjectType); }
        public IList<IAuthenticationClientEntity> getGroups() { CheckInitialized(); return _server.OfType(AuthenticationServerDirectory.GroupType); }
        public IList<IAuthenticationClientEntity> getDomains() { CheckInitialized(); return _server.OfType(AuthenticationServerDirectory.DomainType); }
        public IList<IAuthenticationClientEntity> getSharedLogins() { CheckInitialized(); return _server.OfType(AuthenticationServerDirectory.SharedLoginType); }

        public string getSubjectNameById(string id) { CheckInitialized(); return _server.Get(id, AuthenticationServerDirectory.SubjectType).name; }
        public string getGroupNameById(string id) { CheckInitialized(); return _server.Get(id, AuthenticationServerDirectory.GroupType).name; }

        public IList<IAuthenticationClientEntity> getGroupsBySubjectId(string subjectId)
        {
            return getGroupsBySubjectId(subjectId, false);
        }

        public IList<IAuthenticationClientEntity> getGroupsBySubjectId(string subjectId, bool deep)
        {
            CheckInitialized();
            _server.Get(subjectId, AuthenticationServerDirectory.SubjectType);
            var result = new List<IAuthenticationClientEntity>(_server.GroupsOf(subjectId));
            // Deep: add the groups of each group found, once each, so a cycle of groups ends.
            for (int i = 0; deep && i < result.Count; i++)
            {
                foreach (var parent in _server.GroupsOf(result[i].id))
                {
                    if (!result.Exists(g => g.id == parent.id))
                        result.Add(parent);
                }
            }
            return result;
        }

        public IList<IAuthenticationClientEntity> getGroupsByGroupId(string groupId)
        {
            CheckInitialized();
            _server.Get(groupId, AuthenticationServerDirectory.GroupType);
            return _server.GroupsOf(groupId);
        }

        public IList<IAuthenticationClientEntity> getMembersByGroup(string groupId) { CheckInitialized(); return _server.MembersOf(groupId); }
        public IList<IAuthenticationClientEntity> getSharedLoginsByConsumerId(string consumerId) { CheckInitialized(); return _server.SharedLoginsOf(consumerId); }

        public IList<IAuthenticationClientEntity> getSharedLoginsByGroupId(string groupId)
        {
            CheckInitialized();
            _server.Get(groupId, AuthenticationServerDirectory.GroupType);
            return _server.SharedLoginsOf(groupId);
        }

        public IList<IAuthenticationClientEntity> getConsumersBySharedLoginId(string sharedLoginId) { CheckInitialized(); return _server.ConsumersOf(sharedLoginId); }

        private void CheckInitialized()
        {
            if (!IsInitialized)
                throw new AuthenticationServiceClientException("The client is not signed in to an authentication server");
        }
    }
}
