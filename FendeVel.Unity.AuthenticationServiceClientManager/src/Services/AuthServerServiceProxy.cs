/*
 * Wraps another authentication server service so that each query runs inside its own short
 * connection. Connect only records the URL, user ID and password and reports success; no server is
 * contacted at that point. Every query goes through execute. It takes a lock shared by all
 * instances, connects the wrapped service with the stored credentials and copies identity details
 * back on success. It then runs the call and disconnects afterward. Errors from either the connect
 * step or the call come back through the out error parameter, and the result is null or default
 * when connecting fails.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Objects.AuthServer;
using Ac=FendeVel.Unity.AuthenticationServiceClient;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Services
{
   /// <summary>
   /// Implements the same interface it wraps, so it can stand wherever the service is expected. The
   /// wrapped instance is disposed by this class's Dispose.
   /// </summary>
   public class AuthServerServiceProxy : IAuthenticationServerService, IDisposable
   {
        #region static block

        /// <summary>
        /// Static, so the connect, call and disconnect cycle is serialized across every proxy
        /// instance in the process, not only within one.
        /// </summary>
        private static readonly object classLock = new object();

        #endregion

        /// <summary>
        /// The wrapped service does the real work; the container is only stored.
        /// </summary>
        public AuthServerServiceProxy(IUnityContainer containerArg, IAuthenticationServerService serviceArg)
        {
            _container = containerArg;
            _serviceImpl = serviceArg;
        }

        #region AuthenticationServerService

        /// <summary>
        /// Identity, IsAdministrator, Name, Port and Server are filled by connectImpl after the
        /// wrapped service connects. They stay at defaults until the first successful query and
        /// keep their values after Disconnect.
        /// </summary>
        public IAuthServerUser Identity { get; private set; }
        public bool IsAdministrator { get; private set; }
        public bool IsConnected { get; private set; }
        public string Name { get; private set; }
        public string Password { get; private set; }
        public string Url { get; private set; }
        public int Port { get; private set; }
        public string Server { get; private set; }
        public string UserID { get; private set; }
        public string UserName { get; private set; }

        /// <summary>
        /// Stores the credentials for later queries and returns true without contacting the server.
        /// error is always null and networkCommunicationError always false, so bad credentials only
        /// show up as the error of the first query.
        /// </summary>
        public bool Connect(string urlArg, string userIDArg, string passwordArg, out string error, out bool networkCommunicationError)
        {
            error = null;
            networkCommunicationError = false;
            Url = urlArg;
            UserID = userIDArg;
            Password = passwordArg;
            IsConnected = true;
            return IsConnected;
        }

        public bool Connect(string url, string userID, string password, out string error)
        {
            bool isNetworkError;
            // The network-error flag from the five-argument overload is discarded here.
            return Connect(url, userID, password, out error, out isNetworkError);
        }


        /// <summary>
        /// A null URL makes connectImpl use the wrapped service's default-URL connect instead of
        /// Connect.
        /// </summary>
        public bool ConnectWithDefaultUrl(string userID, string password, out string error, out bool networkCommunicationError)
        {
            return Connect(null, userID, password, out error, out networkCommunicationError);
        }

        public bool ConnectWithDefaultUrl(string userID, string password, out string error)
        {
            bool isNetworkError;
            return Connect(null, userID, password, out error, out isNetworkError);
        }

        /// <summary>
        /// Clears the stored URL and credentials but leaves the copied identity details in place.
        /// It also calls the wrapped service's Disconnect, even though execute already disconnects
        /// after each query.
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
            Url = null;
            UserID = null;
            Password = null;

            disconnectImpl();
        }

        /// <summary>
        /// The field is set to null before disposing, so a second call finds null and does nothing.
        /// Any later query or ClearCache then has no wrapped service to call.
        /// </summary>
        public void Dispose()
        {
            var x = _serviceImpl;
            _serviceImpl = null;
            if (x != null)
            {
                ((IDisposable)x).Dispose();
                x = null;
            }
        }

        /// <summary>
        /// An empty Url counts the same as null, so Connect with "" also uses the default URL. On
        /// success the identity details are refreshed from the wrapped service on every query, not
        /// only the first.
        /// </summary>
        private bool connectImpl(out string error)
        {
            bool retval = false;
            error = null;

            if (string.IsNullOrEmpty(Url))
            {
                retval = _serviceImpl.ConnectWithDefaultUrl(UserID, Password, out error);
            }
            else
            {
                retval = _serviceImpl.Connect(Url, UserID, Password, out error);
            }
            
            if (retval)
            {
                Identity = _serviceImpl.Identity;
                Server = _serviceImpl.Server;
                Name = _serviceImpl.Name;
                Port = _serviceImpl.Port;
                IsAdministrator = _serviceImpl.IsAdministrator;
            }
            return retval;
        }

        private void disconnectImpl()
        {
            _serviceImpl.Disconnect();
        }

        /// <summary>
        /// Takes the lock, connects, runs the action and disconnects in a finally block, so the
        /// connection closes even if the action throws. If connecting fails, the action is skipped
        /// and the fresh T carries only the connect error with data left at its default. For
        /// example, GetUsers then returns null along with that error.
        /// </summary>
        private T execute<T>(Func<T> action) 
            where T : RetValueInfo, new()
        {
            T retval = new T();
            lock (classLock)
            {
                // The connect error is written straight into the new result object, which action()
                // replaces entirely when the connection succeeds.
                if (connectImpl(out retval.error))
                {
                    try
                    {
                        retval = action();
                    }
                    finally
                    {
                        disconnectImpl();
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Func here is the private two-argument delegate with an out error, not System.Func. Any
        /// wrapped method shaped as (input, out error) can therefore be passed as a method group,
        /// as GetGroupMembersEx does.
        /// </summary>
        private TRetVal GetT<TRetVal, TInput>(TInput input, Func<TInput, TRetVal> func, out string error)
        {
            TRetValueInfo<TRetVal> retval = this.execute(() =>
                {
                    TRetValueInfo<TRetVal> tRetval = new TRetValueInfo<TRetVal>();
                    tRetval.data = func(input, out tRetval.error);
                    return tRetval;
                });

            return this.finalizeGetT<TRetVal>(retval, out error);
        }

        private TRetVal finalizeGetT<TRetVal>(TRetValueInfo<TRetVal> info, out string error)
        {
            error = info.error;
            return info.data;
        }

        /// <summary>
        /// Gives the same result as GetGroupMembers but is built through the generic GetT helper
        /// instead of an inline lambda.
        /// </summary>
        public IList<IAuthServerEntity> GetGroupMembersEx(string groupId, out string error)
        {
            return this.GetT<IList<IAuthServerEntity>, string>(groupId, this._serviceImpl.GetGroupMembers, out error);
        }

        /// <summary>
        /// Each query below follows this shape: the lambda writes the wrapped call's error into its
        /// own result object, and execute supplies the connection around it.
        /// </summary>
        public string GetGroupByID(string id, out string error)
        {
            TRetValueInfo<string> retval = this.execute(() =>
            {
                TRetValueInfo<string> tRetval = new TRetValueInfo<string>();
                tRetval.data = _serviceImpl.GetGroupByID(id, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerEntity> GetGroupMembers(string groupId, out string error)
        {
            TRetValueInfo<IList<IAuthServerEntity>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerEntity>> tRetval = new TRetValueInfo<IList<IAuthServerEntity>>();
                tRetval.data = _serviceImpl.GetGroupMembers(groupId, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerGroup> GetGroupMembershipsForGroup(string groupId, out string error)
        {
            TRetValueInfo<IList<IAuthServerGroup>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerGroup>> tRetval = new TRetValueInfo<IList<IAuthServerGroup>>();
                tRetval.data = _serviceImpl.GetGroupMembershipsForGroup(groupId, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerGroup> GetGroupMembershipsForUser(IAuthServerUser user, out string error)
        {
            TRetValueInfo<IList<IAuthServerGroup>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerGroup>> tRetval = new TRetValueInfo<IList<IAuthServerGroup>>();
                tRetval.data = _serviceImpl.GetGroupMembershipsForUser(user, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        /// <summary>
        /// recurse is passed through unchanged; its effect is decided by the wrapped service.
        /// </summary>
        public IList<IAuthServerGroup> GetGroupMembershipsForUser(IAuthServerUser user, bool recurse, out string error)
        {
            TRetValueInfo<IList<IAuthServerGroup>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerGroup>> tRetval = new TRetValueInfo<IList<IAuthServerGroup>>();
                tRetval.data = _serviceImpl.GetGroupMembershipsForUser(user, recurse, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerGroup> GetGroups(out string error)
        {
            TRetValueInfo<IList<IAuthServerGroup>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerGroup>> tRetval = new TRetValueInfo<IList<IAuthServerGroup>>();
                tRetval.data = _serviceImpl.GetGroups(out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerDomain> GetDomains(out string error)
        {
            TRetValueInfo<IList<IAuthServerDomain>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerDomain>> tRetval = new TRetValueInfo<IList<IAuthServerDomain>>();
                tRetval.data = _serviceImpl.GetDomains(out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerEntity> GetSharedLoginMembers(string sharedLoginId, out string error)
        {
            TRetValueInfo<IList<IAuthServerEntity>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerEntity>> tRetval = new TRetValueInfo<IList<IAuthServerEntity>>();
                tRetval.data = _serviceImpl.GetSharedLoginMembers(sharedLoginId, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerSharedLogin> GetSharedLoginMembershipsForGroup(string groupId, out string error)
        {
            TRetValueInfo<IList<IAuthServerSharedLogin>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerSharedLogin>> tRetval = new TRetValueInfo<IList<IAuthServerSharedLogin>>();
                tRetval.data = _serviceImpl.GetSharedLoginMembershipsForGroup(groupId, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerSharedLogin> GetSharedLoginMembershipsForUser(string id, out string error)
        {
            TRetValueInfo<IList<IAuthServerSharedLogin>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerSharedLogin>> tRetval = new TRetValueInfo<IList<IAuthServerSharedLogin>>();
                tRetval.data = _serviceImpl.GetSharedLoginMembershipsForUser(id, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerSharedLogin> GetSharedLogins(out string error)
        {
            TRetValueInfo<IList<IAuthServerSharedLogin>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerSharedLogin>> tRetval = new TRetValueInfo<IList<IAuthServerSharedLogin>>();
                tRetval.data = _serviceImpl.GetSharedLogins(out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public string GetUserByID(string id, out string error)
        {
            TRetValueInfo<string> retval = this.execute(() =>
            {
                TRetValueInfo<string> tRetval = new TRetValueInfo<string>();
                tRetval.data = _serviceImpl.GetUserByID(id, out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        public IList<IAuthServerUser> GetUsers(out string error)
        {
            TRetValueInfo<IList<IAuthServerUser>> retval = this.execute(() =>
            {
                TRetValueInfo<IList<IAuthServerUser>> tRetval = new TRetValueInfo<IList<IAuthServerUser>>();
                tRetval.data = _serviceImpl.GetUsers(out tRetval.error);
                return tRetval;
            });
            error = retval.error;
            return retval.data;
        }

        /// <summary>
        /// Unlike the queries, this calls the wrapped service directly, without the lock and
        /// without a connect and disconnect around it.
        /// </summary>
        public void ClearCache()
        {
            _serviceImpl.ClearCache();
        }

        #endregion

        #region private fields

        private IAuthenticationServerService _serviceImpl;
        private IUnityContainer _container;

        #endregion

        #region private helper classes

        /// <summary>
        /// Because it is declared with two type arguments, it hides System.Func&lt;T, U&gt; inside
        /// this class. The one-argument Func&lt;T&gt; used by execute still refers to
        /// System.Func&lt;T&gt;.
        /// </summary>
        private delegate U Func<T, U>(T input, out string error);

        /// <summary>
        /// Serves as the base for execute's results. The new() constraint lets execute build one
        /// before connecting, and error carries either the connect error or the call error.
        /// </summary>
        private class RetValueInfo
        {
            public string error;
            /// <summary>
            /// True when error is null or empty, so an empty error string also counts as success.
            /// </summary>
            public bool succeeded
            {
                get
                {
                    return string.IsNullOrEmpty(this.error);
                }
            }
        }

        private class TRetValueInfo<T> : RetValueInfo
        {
            public T data;
        }

        #endregion
   }
}
