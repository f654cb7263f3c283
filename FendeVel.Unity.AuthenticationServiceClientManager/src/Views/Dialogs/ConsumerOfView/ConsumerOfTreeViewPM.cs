/*
 * Builds the tree of shared logins that a group or user belongs to, where group nodes expand into
 * their own group memberships. LoadRootItems picks the service call by the runtime type of Item,
 * drops repeated logins and wraps each one in an ItemNodePM. Each node loads its children through
 * the same service and creates further ItemNodePMs with itself as parent. Every node shares the
 * outer model's Service and ServiceIcons through the model reference it carries.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.AuthenticationServiceClientManager.Utils;
using FendeVel.Unity.Common.Controls.Tree;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Utils;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView
{
    public class ConsumerOfTreeViewPM : AbstractTreeViewPM
    {
        #region Instance Variables

        /// <summary>
        /// This is used here and by every ItemNodePM through its _model reference.
        /// </summary>
        internal IAuthenticationServerService Service;
        internal IIconService ServiceIcons;
        
        #endregion

        public ConsumerOfTreeViewPM(
            IAuthenticationServerService service, 
            IIconService svcIcons)
        {
            this.Service = service;
            this.ServiceIcons = svcIcons;
        }

        public IAuthServerEntity Item { get; set; }

        protected override void LoadRootItems()
        {
            string errorMessage;
            IList<IAuthServerEntity> itemsToConvert = new List<IAuthServerEntity>();
            // This stays null when Item is null or is neither a group nor a user, and in that case
            // no root items are added.
            IList<IAuthServerSharedLogin> sharedLogins = null;

            // Group is checked before user, so an entity implementing both interfaces is treated
            // as a group.
            var group = Item as IAuthServerGroup;
            if (ObjectUtil.IsNotNull(group))
            {
                sharedLogins = Service.GetSharedLoginMembershipsForGroup(
                    group.ID,
                    out errorMessage);
            }
            else
            {
                var user = Item as IAuthServerUser;
                if (ObjectUtil.IsNotNull(user))
                {
                    sharedLogins = Service.GetSharedLoginMembershipsForUser(
                        user.ID,
                        out errorMessage);
                }
            }

            // Go through shared logins. Only add when there isn't a login
            // already in the list.
            if (sharedLogins != null)
            {
                foreach (var login in sharedLogins)
                {
                    // Contains drops duplicates by comparing with the entity's Equals. For a
                    // result [A, B, A] the roots are A and B, in first-seen order.
                    if (!itemsToConvert.Contains(login))
                    {
                        itemsToConvert.Add(login);
                    }
                }
            }

            // Add the root nodes to memberOf, if we have any.
            foreach (var item in itemsToConvert)
            {
                var child = CreateChildPM(item);
                
                // Do not add any children that might be null.
                if (ObjectUtil.IsNotNull(child))
                {
                    base.RootItems.Add(child);
                }
            }
        }

        protected ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
        {
            // Root nodes get a null parent, while child nodes pass themselves instead.
            return new ItemNodePM(
                null,
                this,
                child);
        }

        public class ItemNodePM : AbstractTreeViewItemPM<IAuthServerEntity>
        {
            #region Instance Variables
            
            private IAuthServerEntity _item;
            private ConsumerOfTreeViewPM _model;
            
            #endregion
            
            public ItemNodePM(
                ITreeViewItemPM parent,
                ConsumerOfTreeViewPM model,
                IAuthServerEntity item)
                : base(model, parent, true)
            {
                _item = item;
                _model = model;

                // Only groups and shared logins are given an icon here, and no icon is assigned
                // for any other entity type.
                if (item is IAuthServerGroup)
                {
                    this.Icon = model.ServiceIcons.GetIcon("AuthServer/UserGroup16.png");
                }
                else if (item is IAuthServerSharedLogin)
                {
                    this.Icon = model.ServiceIcons.GetIcon("AuthServer/SharedLogin16.png");
                }

                // Name is read from the entity once here, so item must not be null.
                this.Name = _item.Name;
            }

            public IAuthServerEntity Group
            {
                get { return _item; }
            }

            /// <summary>
            /// Only group nodes can have children, so shared-login and user nodes are leaves.
            /// </summary>
            protected override bool AllowsChildren()
            {
                return _item is IAuthServerGroup;
            }

            protected override IEnumerable<IAuthServerEntity> LoadChildren()
            {
                string errorMessage;

                // Children are the group memberships of this node's entity. They are looked up by
                // its ID and converted to the base entity type the tree expects.
                var groupMemberships = _model.Service.GetGroupMembershipsForGroup(
                    _item.ID,
                    out errorMessage);

                return ASCMObjectUtil.ConvertToBaseList(groupMemberships);
            }

            protected override ITreeViewItemPM CreateChildPM(IAuthServerEntity child)
            {
                // Nested nodes keep the same model, so the whole subtree shares one service and
                // one icon source.
                return new ItemNodePM(
                    this,
                    _model,
                    child);
            }
        }
    }
}
