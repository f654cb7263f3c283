/*
 * Wraps an authentication service client so callers can connect, disconnect and query users,
 * groups, domains and shared logins, with failures reported as an error string. Connect or
 * ConnectWithDefaultUrl initialize the client and capture the logged-in subject, which the
 * identity properties then read; Disconnect clears that subject. The four full lists are fetched
 * once and cached in fields until ClearCache resets them, while membership and name lookups go to
 * the server on every call. Most queries pass a lambda to
 * ASCMObjectUtil.ExecuteAuthSvcClientAction and hand back its string result as the error output.
 */
using FendeVel.Framework.Logging;
using FendeVel.Unity.AuthenticationServiceClient;
using FendeVel.Unity.AuthenticationServiceClientManager.Utils;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Utils;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Services
{
  public class AuthenticationServerService : IAuthenticationServerService, IDisposable
  {
    private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

    /// <summary>
    /// Every operation goes through this client; Disconnect(true) disposes it and sets the field to
    /// null.
    /// </summary>
    private IAuthenticationServiceClientEx _authServer;
    /// <summary>
    /// Set only by Connect when the url contains a scheme separator; while it is null, Name and
    /// Server return an empty string and Port returns 0.
    /// </summary>
    private Uri                            _uri;


    /// <summary>
    /// These four caches are filled lazily by the Get methods below; null means not yet fetched, so
    /// ClearCache makes the next call ask the server again.
    /// </summary>
    private IList<IAuthServerUser>           _allUsers;
    private IList<IAuthServerGroup>          _allGroups;
    private IList<IAuthServerDomain>         _allDomains;
    private IList<IAuthServerSharedLogin>    _allSharedLogins;

    private IUnityContainer                  _container;
    private IAuthServerObjectFactory         _factory;
    /// <summary>
    /// Read right after a successful initialize; UserName, IsAdministrator and Identity depend on
    /// it, and Disconnect sets it to null.
    /// </summary>
    private IAuthenticationSubjectInfo       _loggedInUserIdentity;

    /// <summary>
    /// Starts true and is cleared on the first Dispose, so repeated Dispose calls do nothing.
    /// </summary>
    private bool isUndisposed = true;

    public AuthenticationServerService(IUnityContainer container, IAuthenticationServiceClientEx authServiceClient, IAuthServerObjectFactory factory)
    {
      _authServer = authServiceClient;
      _container = container;
      _factory = factory;
    }

    public void Dispose()
    {
      if (isUndisposed)
      {
        isUndisposed = false;
        // The finally block empties the caches even when disposing the client throws.
        try
        {
          // Passing true disposes the client and drops the reference instead of only
          // uninitializing it.
          Disconnect(true);
        }
        finally
        {
          ClearCache();
        }
        GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Same value as Server: the host part of the connected url, or an empty string.
    /// </summary>
    public string Name { get { return _uri == null ? "" : _uri.Host; } }

    #region Login / Disconnect

    /// <summary>
    /// For callers that do not need the network flag; that output is discarded.
    /// </summary>
    public bool Connect(string url, string userID, string password, out string error)
    {
      bool bNetworkCommunicationError;
      return Connect(url, userID, password, out error, out bNetworkCommunicationError);
    }

    public bool Connect(string url, string userID, string password, out string error, out bool networkCommunicationError)
    {
      bool bOK = false;
      error = null;
      networkCommunicationError = false;
      try
      {
        // The subject is read only after initialization returns, so a failed login never replaces
        // _loggedInUserIdentity.
        _authServer.initializeWithServerUrl(url, userID, password);
        _loggedInUserIdentity = _authServer.getSubjectInfo();
        // Only a url with a scheme is parsed: a value such as "host:8080" has no "://", so _uri
        // stays null, Server returns "" and Port 0, whereas a url with a scheme yields its Host
        // and its explicit or scheme-default port.
        if (url.Contains("://"))
          _uri = new Uri(url);
        else
          _uri = null;
        bOK = true;
      }
      catch (Exception ex)
      {
        // Any exception from initialize, getSubjectInfo or the Uri constructor ends here: its
        // message becomes the error output and the client is uninitialized before false is
        // returned.
        _uri   = null;
        error = ex.Message;
        _authServer.uninitialize();
      }
      return bOK;
    }

    public bool ConnectWithDefaultUrl(string userID, string password, out string error)
    {
      bool bNetworkCommunicationError;
      return ConnectWithDefaultUrl(userID, password, out error, out bNetworkCommunicationError);
    }

    /// <summary>
    /// Same flow as Connect, but the client chooses the server url itself; _uri is not touched, so
    /// Server and Port keep whatever the last url-based Connect set.
    /// </summary>
    public bool ConnectWithDefaultUrl(string userID, string password, out string error, out bool networkCommunicationError)
    {
      bool bOK = false;
      error = null;
      networkCommunicationError = false;
      try
      {
        _authServer.initialize(userID, password);
        _loggedInUserIdentity = _authServer.getSubjectInfo();
        bOK = true;
      }
      catch (Exception ex)
      {
        _authServer.uninitialize();
        error = ex.Message;
      }
      return bOK;
    }

    public void Disconnect() {
      Disconnect(false);
    }
    /// <summary>
    /// With false the client is only uninitialized and kept for a later Connect; with true it is
    /// disposed and released, which is the path Dispose uses.
    /// </summary>
    protected void Disconnect(bool dispose) {
      // The subject is cleared before the null check, so it is reset even when the client was
      // already released.
      _loggedInUserIdentity = null;
      if (_authServer ==null)
        return;
      if (dispose) {
        _authServer.Dispose();
        _authServer = null;
      }
      else
        _authServer.uninitialize();
    }

    public bool IsConnected
    {
      get
      {
        // The reference is checked first because Disconnect(true) sets it to null.
        return ObjectUtil.IsNotNull(_authServer) && _authServer.IsInitialized;
      }
    }

    #endregion

    #region Credentials

    /// <summary>
    /// Always returns true with a null error; both values are read straight from the client.
    /// </summary>
    public bool GetProviderCredentials(out string userid, out string password, out string error)
    {
      userid = UserID;
      password = _authServer.Password;
      error = null;
      return true;
    }

    /// <summary>
    /// Reinitializes the client with credentials built from the given id and password; bOK becomes
    /// true only once initialize returns inside the action, and the helper's string result is
    /// passed out as the error.
    /// </summary>
    protected bool SetProviderCredentials(string userid, string password, out string error)
    {
      bool bOK = false;
      IAuthenticationClientLoginCredentials loginCreds = new AuthenticationClientLoginCredentials();
      loginCreds.userId = new AuthenticationClientUserId(userid);
      loginCreds.password = password;

      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        _authServer.initialize(loginCreds);
        bOK = true; 
      });

      return bOK;
    }

    #endregion

    #region State

    /// <summary>
    /// Current user's Id
    /// </summary>
    public string UserID { get { return _authServer.UserID; } }

    /// <summary>
    /// User entity for Currently logged in User
    /// </summary>
    public IAuthServerUser Identity { get { return ASCMObjectUtil.toUser(_factory, _loggedInUserIdentity); } }

    /// <summary>
    /// Current user's Name
    /// </summary>
    public string UserName { get { return _loggedInUserIdentity.name; } }

    /// <summary>
    /// True if the user currently logged in is an Administrator
    /// </summary>
    public bool IsAdministrator { get { return _loggedInUserIdentity.isAdmin; } }

    /// <summary>
    /// Gets the currently connected authentication server
    /// </summary>
    public string Server { get { return _uri == null ? "" : _uri.Host; } }
    /// <summary>
    /// Gets the currently connected authentication server's port
    /// </summary>
    public int Port { get { return _uri == null ? 0 : _uri.Port; } }
    /// <summary>
    /// Gets the password used for the current connection
    /// </summary>
    public string Password { get { return _authServer.Password; } }

    #endregion

    #region IAuthenticationServerService implementations

    /// <summary>
    /// Only the four list caches are reset; the connection and the logged-in subject are kept.
    /// </summary>
    public void ClearCache()
    {
      _allGroups = null;
      _allSharedLogins = null;
      _allUsers = null;
      _allDomains = null;
    }

    /// <summary>
    /// The empty list is stored in the cache before the fetch runs, so later calls return whatever
    /// the fetch added without asking the server again until ClearCache; error stays null when the
    /// cache is already filled.
    /// </summary>
    public IList<IAuthServerUser> GetUsers(out string error)
    {
      error = null;
      if (_allUsers == null)
      {
        List<IAuthServerUser> users = new List<IAuthServerUser>();
        _allUsers = users;
        error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
        {
          users.AddRange(ASCMObjectUtil.toUsers(_factory, _authServer.getSubjects()));
        });
      }
      return _allUsers;
    }

    /// <summary>
    /// Same caching pattern as GetUsers, applied to groups.
    /// </summary>
    public IList<IAuthServerGroup> GetGroups(out string error)
    {
      error = null;
      if (_allGroups == null)
      {
        List<IAuthServerGroup> groups = new List<IAuthServerGroup>();
        _allGroups = groups;
        error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
        {
          groups.AddRange(ASCMObjectUtil.toGroups(_factory, _authServer.getGroups()));
        });
      }
      return _allGroups;
    }

    public IList<IAuthServerDomain> GetDomains(out string error)
    {
      error = null;
      if (_allDomains == null)
      {
        List<IAuthServerDomain> domains = new List<IAuthServerDomain>();
        _allDomains = domains;
        error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
        {
          domains.AddRange(ASCMObjectUtil.toDomains(_factory,_authServer.getDomains()));
        });
      }
      return _allDomains;
    }

    /// <summary>
    /// Cached like the other list getters; error is null when the cache is already set.
    /// </summary>
    public IList<IAuthServerSharedLogin> GetSharedLogins(out string error)
    {
      error = null;
      if (_allSharedLogins == null)
      {
        List<IAuthServerSharedLogin> sharedLogins = new List<IAuthServerSharedLogin>();
        _allSharedLogins = sharedLogins;
        error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
        {
          _allSharedLogins = ASCMObjectUtil.toSharedLogins(_factory, _authServer.getSharedLogins());
        });
      }
      return _allSharedLogins;
    }

    /// <summary>
    /// Returns the subject's name rather than a user object, or null when the action does not
    /// assign it, with the reason in error.
    /// </summary>
    public string GetUserByID(string id, out string error)
    {
      string name = null;
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        name = _authServer.getSubjectNameById(id);
      });
      return name;
    }

    public string GetGroupByID(string id, out string error)
    {
      string name = null;
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        name = _authServer.getGroupNameById(id);
      });
      return name;
    }

    /// <summary>
    /// Not cached: each call queries the server with the user's ID and returns a new list, which is
    /// empty if the action adds nothing.
    /// </summary>
    public IList<IAuthServerGroup> GetGroupMembershipsForUser(IAuthServerUser user, out string error)
    {
      List<IAuthServerGroup> groups = new List<IAuthServerGroup>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        groups.AddRange(ASCMObjectUtil.toGroups(_factory,_authServer.getGroupsBySubjectId(user.ID)));
      });
      return groups;
    }

    /// <summary>
    /// Passes deepRecurse through to the client; the overload above calls the client without it.
    /// </summary>
    public IList<IAuthServerGroup> GetGroupMembershipsForUser(IAuthServerUser user, bool deepRecurse, out string error)
    {
      List<IAuthServerGroup> groups = new List<IAuthServerGroup>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        groups.AddRange(ASCMObjectUtil.toGroups(_factory, _authServer.getGroupsBySubjectId(user.ID, deepRecurse)));
      });
      return groups;
    }

    public IList<IAuthServerSharedLogin> GetSharedLoginMembershipsForUser(string id, out string error)
    {
      List<IAuthServerSharedLogin> sharedLogins = new List<IAuthServerSharedLogin>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        sharedLogins.AddRange(ASCMObjectUtil.toSharedLogins(_factory, _authServer.getSharedLoginsByConsumerId(id)));
      });
      return sharedLogins;
    }

    /// <summary>
    /// Members can be of mixed kinds, so they are converted to the common entity interface.
    /// </summary>
    public IList<IAuthServerEntity> GetGroupMembers(string groupId, out string error)
    {
      List<IAuthServerEntity> entities = new List<IAuthServerEntity>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        entities.AddRange(ASCMObjectUtil.toHeterogenousEntities(_factory,_authServer.getMembersByGroup(groupId)));
      });
      return entities;
    }

    public IList<IAuthServerGroup> GetGroupMembershipsForGroup(string groupId, out string error)
    {
      List<IAuthServerGroup> groups = new List<IAuthServerGroup>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        groups.AddRange(ASCMObjectUtil.toGroups(_factory,_authServer.getGroupsByGroupId(groupId)));
      });
      return groups;
    }

    public IList<IAuthServerSharedLogin> GetSharedLoginMembershipsForGroup(string groupId, out string error)
    {
      List<IAuthServerSharedLogin> sharedLogins = new List<IAuthServerSharedLogin>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        sharedLogins.AddRange(ASCMObjectUtil.toSharedLogins(_factory,_authServer.getSharedLoginsByGroupId(groupId)));
      });
      return sharedLogins;
    }

    /// <summary>
    /// Consumers of a shared login can be of mixed kinds, so they are converted to the common
    /// entity interface.
    /// </summary>
    public IList<IAuthServerEntity> GetSharedLoginMembers(string sharedLoginId, out string error)
    {
      List<IAuthServerEntity> entities = new List<IAuthServerEntity>();
      error = ASCMObjectUtil.ExecuteAuthSvcClientAction(() =>
      {
        entities.AddRange(ASCMObjectUtil.toHeterogenousEntities(_factory,_authServer.getConsumersBySharedLoginId(sharedLoginId)));
      });
      return entities;
    }
    #endregion
  }//end AuthenticationServerService
}
