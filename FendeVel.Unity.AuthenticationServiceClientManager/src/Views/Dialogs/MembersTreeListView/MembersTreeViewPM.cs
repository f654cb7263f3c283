/*
 * Builds a lazily expanding tree of the members of a group or shared login. LoadRootItems fetches
 * the direct members of the current Item. It wraps users as leaf UserNodePM nodes and groups as
 * expandable GroupNodePM nodes, and skips members of any other type because they produce no node.
 * Expanding a group node fetches that group's members and wraps them the same way, so each level
 * walks one step down.
 */
using System.Collections.Generic;
using FendeVel.Unity.AuthenticationServiceClient.Objects;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Utils;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{

    public class MembersTreeViewPM : AbstractTreeViewPM
    {
        internal IAuthenticationServerService Service;
        internal IIconService ServiceIcons;

        public MembersTreeViewPM(IAuthenticationServerService service, IIconService svcIcons)
        {
            Service = service;
            ServiceIcons = svcIcons;
        }

        /// <summary>
        /// The group or shared login whose members form the roots; the presenter sets it before it
        /// refreshes.
        /// </summary>
        public IAuthServerEntity Item { get; set; }

        protected override void LoadRootItems()
        {
            string error;
            IList<IAuthServerEntity> list = new List<IAuthServerEntity>();
            var group = this.Item as IAuthServerGroup;
            if (group != null)
            {
                list = Service.GetGroupMembers(group.ID, out error);
            }
            // Both checks run, so an Item of both types ends with the shared-login members because
            // that assignment comes last. Any other Item leaves the list empty and gives no roots.
            var login = this.Item as IAuthServerSharedLogin;
            if (login != null)
            {
                list = Service.GetSharedLoginMembers(login.ID, out error);
            }

            // create child nodes
            foreach (var child in list)
            {
                var childPM = CreateChildPM(child);
                // Null means the member was neither a user nor a group.
                if (childPM.IsNotNull())
                {
                    this.RootItems.Add(childPM);
                }
            }
        }

        protected ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
        {
            // Stays null for any other entity type, which LoadRootItems then skips.
            ITreeViewItemPM childPM = null;

            if (child is IAuthServerUser)
            {
                childPM = new UserNodePM(null, this, child);
            }
            else if (child is IAuthServerGroup)
            {
                childPM = new GroupNodePM(null, this, child);
            }

            return childPM;
        }


        /// <summary>
        /// Expandable node for one group; it always reports that it may have children and loads
        /// them from the service on demand.
        /// </summary>
        public class GroupNodePM : AbstractTreeViewItemPM<IAuthServerEntity>
        {
            private IAuthServerEntity _group = null;
            private MembersTreeViewPM _model = null;

            public GroupNodePM(ITreeViewItemPM parent, MembersTreeViewPM model, IAuthServerEntity group)
                : base(model, parent, true)
            {
                _group = group;
                _model = model;
                this.Icon = model.ServiceIcons.GetIcon("AuthServer/UserGroup16.png");
                this.Name = _group.Name;
            }

            public IAuthServerEntity Group
            {
                get { return _group; }
            }


            protected override bool AllowsChildren()
            {
                return true;
            }

            protected override IEnumerable<IAuthServerEntity> LoadChildren()
            {
                string error;
                // The children are the group's direct members; nested groups among them expand in
                // turn when opened.
                return _model.Service.GetGroupMembers(_group.ID, out error);
            }

            protected override ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
            {
                // Same user and group mapping as the tree model; any other member type yields
                // null.
                ITreeViewItemPM childPM = null;

                if (child is IAuthServerUser)
                {
                    childPM = new UserNodePM(null, _model, child);
                }
                else if (child is IAuthServerGroup)
                {
                    childPM = new GroupNodePM(null, _model, child);
                }

                return childPM;
            }
        }


        /// <summary>
        /// Leaf node for one user: it never has children, so LoadChildren and CreateChildPM return
        /// null.
        /// </summary>
        public class UserNodePM : AbstractTreeViewItemPM<IAuthServerEntity>
        {
            private IAuthServerEntity _user = null;
            private MembersTreeViewPM _model = null;

            public UserNodePM(ITreeViewItemPM parent, MembersTreeViewPM model, IAuthServerEntity user)
                : base(model, parent)
            {
                _user = user;
                _model = model;
                this.Icon = model.ServiceIcons.GetIcon("AuthServer/User16.png");
                this.Name = _user.Name;
            }

            public IAuthServerEntity User
            {
                get { return _user; }
            }


            protected override bool AllowsChildren()
            {
                return false;
            }

            protected override IEnumerable<IAuthServerEntity> LoadChildren()
            {
                return null;
            }

            protected override ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
            {
                return null;
            }
        }
    }
}
