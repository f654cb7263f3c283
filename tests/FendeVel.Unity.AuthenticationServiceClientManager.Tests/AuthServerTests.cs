/*
 * Tests the authentication-server client manager against a directory object that each test's
 * constructor fills with users, groups, a domain and a shared login. The service is resolved from
 * a Unity container, which also holds the client, the object factory and that directory. The tests
 * cover connecting, typed and cached lists, memberships, errors returned as strings, disposal, and
 * a proxy that signs in for each call. FindMatchingTests reaches FindService's private search and
 * history steps by reflection, so that no message box opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FendeVel.Unity.AuthenticationServiceClient;
using FendeVel.Unity.AuthenticationServiceClientManager.Models;
using FendeVel.Unity.AuthenticationServiceClientManager.PresentationModels;
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.AuthenticationServiceClientManager.Utils;
using FendeVel.Unity.AuthenticationServiceClient.Objects;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.Services;
using Xunit;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Tests
{
    public class AuthServerTests
    {
        /// <summary>
        /// The host part of this URL is what Server reports after a connect.
        /// </summary>
        private const string Url = "https://authhost:21443";
        private readonly AuthenticationServerDirectory _server = new AuthenticationServerDirectory { Url = Url };
        private readonly UnityContainer _container = new UnityContainer();

        public AuthServerTests()
        {
            // The last argument marks alice, not bob, as administrator, as the IsAdministrator
            // checks show.
            _server.AddUser("u1", "alice", "Alice Smith", "a-pw", true);
            _server.AddUser("u2", "bob", "Bob Jones", "b-pw", false);
            _server.AddGroup("g1", "Analysts", "analysts");
            _server.AddGroup("g2", "Staff", "all staff");
            _server.AddGroup("g0", "PUBLIC", "everyone");
            _server.AddDomain("d1", "CORP", "corporate domain");
            _server.AddSharedLogin("s1", "warehouse", "warehouse DB");
            // Alice is in Analysts, and Analysts and bob are in Staff. Warehouse is consumed by
            // alice and by Analysts. The membership tests rely on these links and their order.
            _server.AddMember("g1", "u1");
            _server.AddMember("g2", "g1");
            _server.AddMember("g2", "u2");
            _server.AddConsumer("s1", "u1");
            _server.AddConsumer("s1", "g1");

            // The service and what it is built from, as AscmModule registers them (its views need WPF).
            _container.RegisterType<IAuthenticationServerService, AuthenticationServerService>();
            _container.RegisterType<IAuthenticationServiceClientEx, AuthenticationServiceClient.AuthenticationServiceClient>();
            _container.RegisterType<IAuthServerObjectFactory, AuthServerObjectFactory>();
            // The directory is registered as an instance, so every resolved client works over this
            // same object.
            _container.RegisterInstance(_server);
        }

        /// <summary>
        /// Unity builds a new service on each Resolve of a type registered without a lifetime, so
        /// each call gives an unconnected service.
        /// </summary>
        private IAuthenticationServerService Service() { return _container.Resolve<IAuthenticationServerService>(); }

        private IAuthenticationServerService Connected(string user = "alice", string pw = "a-pw")
        {
            var svc = Service();
            string error;
            Assert.True(svc.Connect(Url, user, pw, out error), error);
            return svc;
        }

        /// <summary>
        /// Keeps the server's order, so the assertions check order as well.
        /// </summary>
        private static string[] Names(IEnumerable<IAuthServerEntity> list) { return list.Select(e => e.Name).ToArray(); }

        [Fact]
        public void ConnectByUrl_GivesTheSignedInUsersFacts()
        {
            var svc = Connected();
            Assert.True(svc.IsConnected);
            Assert.Equal("u1", svc.Identity.ID);
            Assert.Equal("AUTH_SERVER_USER", svc.Identity.Type);
            Assert.Equal("authhost", svc.Server);
        }

        [Fact]
        public void ConnectWithDefaultUrl_SignsInAtTheClientsDefaultServer()
        {
            var svc = Service();
            string error;
            Assert.True(svc.ConnectWithDefaultUrl("bob", "b-pw", out error));
            Assert.Null(error);
            Assert.True(svc.IsConnected);
            Assert.False(svc.IsAdministrator);
            Assert.Equal("u2", svc.Identity.ID);
            // A connect with the default URL leaves Server empty.
            Assert.Equal("", svc.Server);
        }

        [Fact]
        public void FailedConnect_ReturnsTheErrorAndLeavesTheClientUninitialized()
        {
            var svc = Connected();
            string error;
            // A failed sign-in on a connected service drops the earlier connection too. The error
            // names the user.
            Assert.False(svc.Connect(Url, "alice", "wrong", out error));
            Assert.Contains("alice", error);
            Assert.False(svc.IsConnected);
            Assert.Equal("", svc.Server);

            Assert.False(svc.Connect("https://elsewhere:1", "alice", "a-pw", out error));
            Assert.NotNull(error);
            Assert.False(svc.ConnectWithDefaultUrl("nobody", "x", out error));
            Assert.NotNull(error);
            Assert.False(svc.IsConnected);
        }

        [Fact]
        public void ConnectWithoutScheme_SucceedsButLeavesServerAndPortEmpty()
        {
            // The directory's own URL is changed to match, so a scheme-less address can sign in.
            // Host and port then stay unparsed, giving an empty Server and a Port of 0.
            _server.Url = "authhost";
            var svc = Service();
            string error;
            Assert.True(svc.Connect("authhost", "alice", "a-pw", out error));
            Assert.Equal("", svc.Server);
            Assert.Equal(0, svc.Port);
        }

        [Fact]
        public void Lists_AreTypedAndCachedUntilClearCache()
        {
            var svc = Connected();
            string error;
            Assert.Equal(new[] { "alice", "bob" }, Names(svc.GetUsers(out error)));
            Assert.Null(error);
            Assert.Equal(new[] { "Analysts", "Staff", "PUBLIC" }, Names(svc.GetGroups(out error)));
            // PUBLIC, the third group, reports IsPublic.
            Assert.True(svc.GetGroups(out error)[2].IsPublic);
            Assert.IsAssignableFrom<IAuthServerDomain>(svc.GetDomains(out error).Single());
            var login = svc.GetSharedLogins(out error).Single();
            Assert.Equal("AUTH_SERVER_SHARED_LOGIN", login.Type);
            Assert.Equal("warehouse DB", login.Description);

            _server.AddUser("u3", "carol", "Carol", "c-pw", false);
            // The user list was cached by the first call, so carol appears only after ClearCache.
            Assert.Equal(2, svc.GetUsers(out error).Count);
            svc.ClearCache();
            Assert.Equal(3, svc.GetUsers(out error).Count);
        }

        [Fact]
        public void ListError_IsReturnedOnceThenTheEmptyListStaysCached()
        {
            var svc = Service();
            string error;
            // Before a connect, each list returns empty with an error. That empty result is
            // cached, so after connecting the lists stay empty with a null error until ClearCache.
            Assert.Empty(svc.GetUsers(out error));
            Assert.NotNull(error);
            Assert.Empty(svc.GetSharedLogins(out error));
            Assert.NotNull(error);

            string login;
            Assert.True(svc.Connect(Url, "alice", "a-pw", out login));
            Assert.Empty(svc.GetUsers(out error));
            Assert.Null(error);
            Assert.Empty(svc.GetSharedLogins(out error));
            Assert.Null(error);
            svc.ClearCache();
            Assert.Equal(2, svc.GetUsers(out error).Count);
        }

        [Fact]
        public void Memberships_AreTheServersAnswerAsTypedItems()
        {
            var svc = Connected();
            string error;
            // Only alice's direct group comes back, not Staff, which holds Analysts. GetUserByID
            // returns the user's name as a string.
            Assert.Equal(new[] { "Analysts" }, Names(svc.GetGroupMembershipsForUser(svc.Identity, out error)));
            Assert.Null(error);
            Assert.Equal(new[] { "Staff" }, Names(svc.GetGroupMembershipsForGroup("g1", out error)));
            Assert.Equal(new[] { "warehouse" }, Names(svc.GetSharedLoginMembershipsForUser("u1", out error)));
            Assert.Equal(new[] { "warehouse" }, Names(svc.GetSharedLoginMembershipsForGroup("g1", out error)));
            Assert.Equal("bob", svc.GetUserByID("u2", out error));
        }

        [Fact]
        public void MembersAndConsumers_AreTypedByTheirKind()
        {
            var svc = Connected();
            string error;
            // Members keep their kind in the server's order: the Analysts group, then user bob,
            // who is not also typed as a group.
            var members = svc.GetGroupMembers("g2", out error);
            Assert.Null(error);
            Assert.Equal(new[] { "Analysts", "bob" }, Names(members));
            Assert.IsAssignableFrom<IAuthServerGroup>(members[0]);
            Assert.IsAssignableFrom<IAuthServerUser>(members[1]);
            Assert.False(members[1] is IAuthServerGroup);

            // Warehouse's consumers are typed the same way: alice as a user, Analysts as a group.
            var consumers = svc.GetSharedLoginMembers("s1", out error);
            Assert.IsAssignableFrom<IAuthServerUser>(consumers[0]);
            Assert.IsAssignableFrom<IAuthServerGroup>(consumers[1]);
        }

        [Fact]
        public void Lookups_ReturnTheServersErrorInsteadOfThrowing()
        {
            var svc = Connected();
            string error;
            // A failed lookup gives null or an empty list plus the server's error, with no
            // exception. Asking for the members of a user ID is one such failure.
            Assert.Null(svc.GetUserByID("nope", out error));
            Assert.Contains("nope", error);
            Assert.Empty(svc.GetGroupMembers("u1", out error));
            Assert.NotNull(error);

            svc.Disconnect();
            Assert.False(svc.IsConnected);
            // After Disconnect, queries also fail with an error instead of throwing.
            Assert.Empty(svc.GetGroupMembershipsForGroup("g1", out error));
            Assert.NotNull(error);
        }

        [Fact]
        public void Dispose_ReleasesTheClientOnce()
        {
            // The client is built by hand so the test can check its IsInitialized after Dispose.
            // The second Dispose must not throw.
            var client = new AuthenticationServiceClient.AuthenticationServiceClient(_server);
            var svc = new AuthenticationServerService(_container, client, new AuthServerObjectFactory());
            string error;
            Assert.True(svc.Connect(Url, "alice", "a-pw", out error));
            svc.Dispose();
            Assert.False(client.IsInitialized);
            Assert.False(svc.IsConnected);
            svc.Dispose();
        }

        [Fact]
        public void Proxy_ConnectsQueriesAndDisconnectsForEachCall()
        {
            var svc = Service();
            // The proxy signs in with the wrapped service only around each query, so the service
            // is unconnected between calls.
            var proxy = new AuthServerServiceProxy(_container, svc);
            string error;
            Assert.True(proxy.Connect(Url, "alice", "a-pw", out error));
            Assert.False(svc.IsConnected);

            Assert.Equal(new[] { "Analysts", "bob" }, Names(proxy.GetGroupMembers("g2", out error)));
            Assert.Null(error);
            Assert.False(svc.IsConnected);
            Assert.Equal("alice", proxy.Identity.Name);
            Assert.Equal("authhost", proxy.Server);
            Assert.True(proxy.IsAdministrator);
            Assert.Equal(new[] { "Analysts", "bob" }, Names(proxy.GetGroupMembersEx("g2", out error)));

            proxy.Disconnect();
            // Disconnect forgets the user ID, and a later default-URL connect works the same way.
            Assert.Null(proxy.UserID);
            Assert.True(proxy.ConnectWithDefaultUrl("bob", "b-pw", out error));
            Assert.Equal("bob", proxy.GetUserByID("u2", out error));
            Assert.False(svc.IsConnected);
        }

        [Fact]
        public void Proxy_FailedConnectSkipsTheQueryAndReturnsTheConnectError()
        {
            var proxy = new AuthServerServiceProxy(_container, Service());
            string error;
            // Connect on the proxy succeeds even with a wrong password, because sign-in happens at
            // the next query. That query then returns null with the sign-in error, and Identity
            // stays null.
            Assert.True(proxy.Connect(Url, "alice", "wrong", out error));
            Assert.Null(error);
            Assert.Null(proxy.GetUsers(out error));
            Assert.Contains("alice", error);
            Assert.Null(proxy.Identity);
        }

        [Fact]
        public void ClientErrors_BecomeMessages_OtherErrorsPropagate()
        {
            // A successful action gives null. An AuthenticationServiceClientException gives its
            // message, and any other exception propagates.
            Assert.Null(ASCMObjectUtil.ExecuteAuthSvcClientAction(() => { }));
            Assert.Equal("down", ASCMObjectUtil.ExecuteAuthSvcClientAction(() => { throw new AuthenticationServiceClientException("down"); }));
            Assert.Throws<InvalidOperationException>(() => ASCMObjectUtil.ExecuteAuthSvcClientAction(() => { throw new InvalidOperationException(); }));
        }

        [Fact]
        public void HeterogenousEntities_UnknownOrPlainKindsStayPlainEntities()
        {
            var factory = new AuthServerObjectFactory();
            // Domain and unknown kinds both stay plain AuthServerEntity, and only SharedLogin
            // becomes a typed item. A null list gives an empty result, and a null subject gives
            // null.
            var list = ASCMObjectUtil.toHeterogenousEntities(factory, new List<IAuthenticationClientEntity>
            {
                new AuthenticationClientEntity("d", "CORP", "Domain", ""),
                new AuthenticationClientEntity("x", "odd", "Other", ""),
                new AuthenticationClientEntity("s", "wh", "SharedLogin", ""),
            });
            Assert.Equal(typeof(AuthServerEntity), list[0].GetType());
            Assert.Equal("Other", list[1].Type);
            Assert.Equal(typeof(AuthServerEntity), list[1].GetType());
            Assert.IsAssignableFrom<IAuthServerSharedLogin>(list[2]);
            Assert.Empty(ASCMObjectUtil.toUsers(factory, null));
            Assert.Null(ASCMObjectUtil.toUser(factory, (IAuthenticationSubjectInfo)null));
        }

        [Fact]
        public void AuthItemPM_ShowsTheOwnerOfGroupsAndSharedLoginsOnly()
        {
            var factory = new AuthServerObjectFactory();
            var entity = factory.createEntity("1", "n", "t", "d");
            // Owner names come from groups and shared logins, and users show an empty owner. A
            // plain entity shows an empty Type even though it was created with "t".
            Assert.Equal("owner", new AuthItemPM(factory.createGroup(entity, "o1", "owner")).OwnerName);
            Assert.Equal("sl-owner", new AuthItemPM(factory.createSharedLogin(entity, "o", "sl-owner", "", false, false, false, false)).OwnerName);
            Assert.Equal("", new AuthItemPM(factory.createUser(entity)).OwnerName);
            Assert.Equal("", new AuthItemPM(entity).Type);
        }
    }

    /// <summary>
    /// FindService's matching and history: FindNext and FindPrevious open message boxes (WPF), so their steps are
    /// taken here one by one, in FindNext's order, through the service's own private members.
    /// </summary>
    public class FindMatchingTests
    {
        /// <summary>
        /// A minimal view for FindService. Items is the searched list, a hit is recorded in
        /// SelectedItem, and scrolling does nothing.
        /// </summary>
        private class ListView : IFindInView
        {
            public IList Items { get; } = new ArrayList();
            public object SelectedItem { get; set; }
            public void ScrollIntoView(object item) { }
        }

        private readonly FindService _find = new FindService(new UnityContainer());
        private readonly ListView _view = new ListView();

        public FindMatchingTests()
        {
            foreach (var s in new[] { "Alpha team", " beta", "Gamma.ray", "alphabet" })
                _view.Items.Add(s);
            _find.FindInView = _view;
            // Each item's only searchable value is the item itself.
            _find.ValuesGetter = o => new[] { (string)o };
        }

        private object Call(string name, params object[] args)
        {
            // Calls a private instance method by name. Any exception it throws arrives wrapped in
            // a TargetInvocationException.
            return typeof(FindService).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_find, args);
        }

        /// <summary>One forward pass from index start, as FindNext makes it.</summary>
        private object FindFrom(string search, int start)
        {
            // Clearing the selection first means a search without a hit cannot leave an earlier
            // result in place.
            _view.SelectedItem = null;
            string prepared = (string)Call("TransformString", search);
            // Whole-word search wraps the escaped text in \b, so "alpha" does not match inside
            // "alphabet".
            if (_find.FindStyle == FindStyles.MatchWholeWord)
                prepared = @"\b" + System.Text.RegularExpressions.Regex.Escape(prepared) + @"\b";
            // The arguments are the prepared text, the start index, the end (the item count), a
            // step of 1 for forward, and the matcher for the current style.
            bool found = (bool)Call("Find", prepared, start, _view.Items.Count, 1, Call("GetMatcher"));
            return found ? _view.SelectedItem : null;
        }

        [Fact]
        public void Matching_FollowsStyleCaseAndTrim()
        {
            // The default style matches anywhere and ignores case. Starting at index 1 skips
            // "Alpha team" and finds "alphabet".
            Assert.Equal("Alpha team", FindFrom("ALPHA", 0));
            Assert.Equal("alphabet", FindFrom("alpha", 1));
            Assert.Equal("Gamma.ray", FindFrom("ray", 0));

            _find.IsCaseSensitive = true;
            Assert.Equal("alphabet", FindFrom("alpha", 0));
            _find.IsCaseSensitive = false;

            // BeginsWith rejects "ray" in "Gamma.ray", and rejects " beta" because of its leading
            // space until IsTrimmed is set.
            _find.FindStyle = FindStyles.BeginsWith;
            Assert.Null(FindFrom("ray", 0));
            Assert.Null(FindFrom("beta", 0));
            _find.IsTrimmed = true;
            Assert.Equal(" beta", FindFrom("beta", 0));

            _find.FindStyle = FindStyles.MatchWholeWord;
            // The dot before "ray" is a word boundary, so "ray" matches as a whole word. From
            // index 1, "alpha" finds nothing.
            Assert.Equal("Alpha team", FindFrom("alpha", 0));
            Assert.Null(FindFrom("alpha", 1));
            Assert.Equal("Gamma.ray", FindFrom("ray", 0));
        }

        [Fact]
        public void History_KeepsTheTenLatestNewestFirstWithoutRepeats()
        {
            // After 12 entries only 10 remain, newest first, so s11 leads and s2 ends the list.
            for (int i = 0; i < 12; i++)
            {
                _find.FindString = "s" + i;
                Call("AddToPreviousFindStrings");
            }
            Assert.Equal(10, _find.PreviousFindStrings.Count);
            Assert.Equal("s11", _find.PreviousFindStrings[0]);
            Assert.Equal("s2", _find.PreviousFindStrings[9]);

            // Adding s5 again moves it to the front without duplicating it, and the count stays at
            // 10.
            _find.FindString = "s5";
            Call("AddToPreviousFindStrings");
            Assert.Equal(10, _find.PreviousFindStrings.Count);
            Assert.Equal(new[] { "s5", "s11", "s10" }, _find.PreviousFindStrings.Take(3));
        }
    }
}
