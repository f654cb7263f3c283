// Stand-in for the authentication server client library: the client's calls that the program makes.
using System;
using System.Collections.Generic;

namespace FendeVel.Unity.AuthenticationServiceClient
{
    public interface IAuthenticationServiceClient : IDisposable
    {
        void initialize(string userId, string password);
        void initialize(IAuthenticationClientLoginCredentials credentials);
        void initializeWithServerUrl(string url, string userId, string password);
        void uninitialize();
        bool IsInitialized { get; }
        string UserID { get; }
        string Password { get; }

        IAuthenticationSubjectInfo getSubjectInfo();
        IList<IAuthenticationClientEntity> getSubjects();
        IList<IAuthenticationClientEntity> getGroups();
        IList<IAuthenticationClientEntity> getDomains();
        IList<IAuthenticationClientEntity> getSharedLogins();
        string getSubjectNameById(string id);
        string getGroupNameById(string id);
        IList<IAuthenticationClientEntity> getGroupsBySubjectId(string subjectId);
        IList<IAuthenticationClientEntity> getGroupsByGroupId(string groupId);
        IList<IAuthenticationClientEntity> getMembersByGroup(string groupId);
        IList<IAuthenticationClientEntity> getSharedLoginsByConsumerId(string consumerId);
        IList<IAuthenticationClientEntity> getSharedLoginsByGroupId(string groupId);
        IList<IAuthenticationClientEntity> getConsumersBySharedLoginId(string sharedLoginId);
    }

    public interface IAuthenticationServiceClientEx : IAuthenticationServiceClient
    {
        /// <summary>With deep, also the groups that those groups belong to, and so on.</summary>
        IList<IAuthenticationClientEntity> getGroupsBySubjectId(string subjectId, bool deep);
    }
}
