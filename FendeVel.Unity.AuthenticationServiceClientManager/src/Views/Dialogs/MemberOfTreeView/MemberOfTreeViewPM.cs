/*
 * Builds a lazily expanding tree of the groups an entity belongs to. LoadRootItems asks the
 * service for the memberships of the current Item, looking up a group by ID or a user by object.
 * It drops public groups, users groups and repeats, and wraps each remaining group as an
 * ItemNodePM root. Expanding a group node asks for that group's own memberships, so each level
 * walks one step further up the chain of containing groups.
 */
using System.Collections.Generic;
using FendeVel.Unity.AuthenticationServiceClient.Objects;
using FendeVel.Unity.AuthenticationServiceClientManager.Utils;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Utils;
using System;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView
{

    public class MemberOfTreeViewPM : AbstractTreeViewPM
    {
        internal IAuthenticationServerService Service;
        internal IIconService ServiceIcons;

        public MemberOfTreeViewPM(IAuthenticationServerService service, IIconService svcIcons)
        {
            Service = service;
            ServiceIcons = svcIcons;
        }

        /// <summary>
        /// The entity whose memberships form the roots; the presenter sets it before refreshing.
        /// </summary>
        public IAuthServerEntity Item { get; set; }

        protected override void LoadRootItems()
        {
            string error;
            IList<IAuthServerEntity> list = new List<IAuthServerEntity>();
            IList<IAuthServerGroup> groups = null;
            // A group is tried first, then a user; the error text from either call is not read
            // here.
            var group = this.Item as IAuthServerGroup;
            if (group != null)
            {
                groups = Service.GetGroupMembershipsForGroup(group.ID, out error);
            }
            else
            {
                var user = this.Item as IAuthServerUser;
                if (user != null)
                {
                    groups = Service.GetGroupMembershipsForUser(user, out error);
                }
            }

            // skip the public and users groups and any duplicates
            foreach (var gp in groups)
            {
                // Only the root level is filtered; child levels loaded by ItemNodePM.LoadChildren
                // are shown as the service returns them.
                if (!(gp.IsPublic) && !(gp.IsUsers) && !list.Contains(gp))
                {
                    list.Add(gp);
                }
            }

            // create child nodes
            foreach (var child in list)
            {
                var childPM = CreateChildPM(child);
                if (childPM.IsNotNull())
                {
                    this.RootItems.Add(childPM);
                }
            }
        }

        protected ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
        {
            // Root nodes get a null parent and this model as their owner.
            return new ItemNodePM(null, this, child);
        }


        /// <summary>
        /// Tree node for one group or shared login; only group nodes can expand.
        /// </summary>
        public class ItemNodePM : AbstractTreeViewItemPM<IAuthServerEntity>
        {
            private IAuthServerEntity _item = null;
            private MemberOfTreeViewPM _model = null;

            public ItemNodePM(ITreeViewItemPM parent, MemberOfTreeViewPM model, IAuthServerEntity item)
                : base(model, parent, true)
            {
                _item = item;
                _model = model;
                if (item is IAuthServerGroup)
                {
                    this.Icon = model.ServiceIcons.GetIcon("AuthServer/UserGroup16.png");
                }
                else if (item is IAuthServerSharedLogin)
                {
                    this.Icon = model.ServiceIcons.GetIcon("AuthServer/SharedLogin16.png");
                }
                this.Name = _item.Name;
            }

            public IAuthServerEntity Group
            {
                get { return _item; }
            }

            protected override bool AllowsChildren()
            {
                return (_item is IAuthServerGroup);
            }

            protected override IEnumerable<IAuthServerEntity> LoadChildren()
            {
                string error;
                // The children are the groups that this group is itself a member of, converted to
                // the base entity list the tree expects.
                return _model.Service.GetGroupMembershipsForGroup(_item.ID, out error).ConvertToBaseList();
            }

            protected override ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
            {
                // Unlike root nodes, children record this node as their parent.
                return new ItemNodePM(this, _model, child);
            }
        }
    }
}
