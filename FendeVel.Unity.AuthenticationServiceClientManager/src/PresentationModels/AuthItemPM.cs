/*
 * Wraps an authentication server entity for display. The owner name and a localized type label are
 * fixed once at construction, while the name and description are read live from the wrapped
 * entity.
 */
using System;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.Utils;

namespace FendeVel.Unity.AuthenticationServiceClientManager.PresentationModels
{
    public class AuthItemPM : IAuthItemPM
    {
        public AuthItemPM(IAuthServerEntity entity)
        {
            this.Entity = entity;

            // The tests run in the order group, shared login, user, principal, so an entity that
            // implements more than one of these interfaces gets the first matching label; for
            // example, a user that is also a principal is labelled as a user.
            IAuthServerGroup authServerGroup = entity as IAuthServerGroup;
            if (ObjectUtil.IsNotNull<IAuthServerGroup>(authServerGroup))
            {
                this.OwnerName = authServerGroup.OwnerName;
                this.Type = Properties.Resources.AuthItemPMGroup;
            }
            else
            {
                IAuthServerSharedLogin authServerSharedLogin = entity as IAuthServerSharedLogin;
                if (ObjectUtil.IsNotNull<IAuthServerSharedLogin>(authServerSharedLogin))
                {
                    this.OwnerName = authServerSharedLogin.OwnerName;
                    this.Type = Properties.Resources.AuthItemPMSharedLogin;
                }
                else
                {
                    // Only groups and shared logins carry an owner; every other entity gets an
                    // empty owner, and an entity of no known kind also gets an empty type.
                    this.OwnerName = string.Empty;
                    this.Type = (entity is IAuthServerUser) ? Properties.Resources.AuthItemPMUser : 
                                ((entity is IAuthServerPrincipal) ? Properties.Resources.AuthItemPMLogin : string.Empty);
                }
            }
        }

        public IAuthServerEntity Entity { get; private set; }

        public string OwnerName { get; private set; }

        public string Type { get; private set; }

        /// <summary>
        /// Reads through to Entity on each access, so later changes to the entity show here.
        /// </summary>
        public string Description
        {
            get
            {
                return Entity.Description;
            }
        }

        public string Name
        {
            get
            {
                return Entity.Name;
            }
        }
    }
}
