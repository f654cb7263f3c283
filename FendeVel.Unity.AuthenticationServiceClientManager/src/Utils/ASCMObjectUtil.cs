/*
 * Converts authentication service client results into the manager's own authentication server
 * model objects, and turns client exceptions into messages for display. The list converters pass
 * each client entity through a converter for its kind. Each converter first builds a plain entity
 * with AuthServerObjectFactory and then copies it into a user, group, domain or shared login
 * model. The heterogeneous path picks its converter from a static table keyed on the client
 * entity's type string and falls back to a plain entity. The factory's short overloads fill the
 * fields they leave out with empty strings, false or a zero state.
 */
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.AuthenticationServiceClient;
using System.Collections.Generic;
using FendeVel.Unity.Common.Utils;
using System;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Utils
{
    public static class ASCMObjectUtil
    {
        /// <summary>
        /// Delegates to ObjectUtil to present a list of groups as a list of their base entity
        /// interface, so group lists can be passed where entity lists are expected.
        /// </summary>
        public static IList<IAuthServerEntity> ConvertToBaseList(this IList<IAuthServerGroup> list)
        {
            return ObjectUtil.ConvertToBaseList<IAuthServerEntity, IAuthServerGroup>(list);
        }


        /// <summary>
        /// Get the message from an authentication service client exception for display to the user
        /// Action.Invoke should be the API call that could throw an AuthenticationServiceClientException
        /// </summary>
        public static string ExecuteAuthSvcClientAction(Action executeDelegate)
        {
            // Stays null when the action completes, so a null result means success and a non-null
            // one is the message to show; exceptions of any other type are not caught and reach
            // the caller.
            string error = null;
            try
            {
                executeDelegate.Invoke();
            }
            catch (AuthenticationServiceClientException ascEx)
            {
                error = ascEx.Message;
            }

            return error;
        }

        /// <summary>
        /// Convert an Authentication Service Client User to an IAuthServerUser
        /// </summary>
        public static IAuthServerUser toUser(IAuthServerObjectFactory factory, IAuthenticationSubjectInfo subjectInfo)
        {
            IAuthServerUser user = null;
            if (ObjectUtil.IsNotNull<IAuthServerObjectFactory>(factory) && ObjectUtil.IsNotNull<IAuthenticationSubjectInfo>(subjectInfo))
            {
                // The subject's resolved identity becomes the ID. The type string passed here is
                // not kept on the result, because createUser copies only Description, Name, State
                // and ID from the entity it is given.
                IAuthServerEntity entity = factory.createEntity(subjectInfo.resolvedIdentity, subjectInfo.name, "AUTH_SERVER_USER", subjectInfo.description);
                user = factory.createUser(entity);
            }
            return user;
        }

        /// <summary>
        /// Built once when the class is first used; it maps client type strings to converters and
        /// is only read afterwards.
        /// </summary>
        static readonly IDictionary<string, Func<IAuthServerObjectFactory, IAuthenticationClientEntity, IAuthServerEntity>> _convertToMap = createConvertToMap();

        private static IAuthServerEntity toEntity(IAuthServerObjectFactory factory, IAuthenticationClientEntity clientEntity)
        {
            // Copies the four client fields straight across and takes the default state of 0 from
            // the four-argument createEntity; the client entity must be non-null.
            return factory.createEntity(clientEntity.id, clientEntity.name, clientEntity.type, clientEntity.description);
        }

        private static IAuthServerUser toUser(IAuthServerObjectFactory factory, IAuthenticationClientEntity clientEntity)
        {
            // Builds the plain entity first and then copies it into a user model, so this two-step
            // path decides which fields survive: Description, Name, State and ID.
            return factory.createUser(ASCMObjectUtil.toEntity(factory, clientEntity));

        }

        private static IAuthServerGroup toGroup(IAuthServerObjectFactory factory, IAuthenticationClientEntity clientEntity)
        {
            return factory.createGroup(ASCMObjectUtil.toEntity(factory, clientEntity));
        }

        private static IAuthServerDomain toDomain(IAuthServerObjectFactory factory, IAuthenticationClientEntity clientEntity)
        {
            return factory.createDomain(ASCMObjectUtil.toEntity(factory, clientEntity));
        }

        private static IAuthServerSharedLogin toSharedLogin(IAuthServerObjectFactory factory, IAuthenticationClientEntity clientEntity)
        {
            return factory.createSharedLogin(ASCMObjectUtil.toEntity(factory, clientEntity));
        }

        public static IAuthServerEntity toHeterogenousEntity(IAuthServerObjectFactory factory, IAuthenticationClientEntity clientEntity)
        {
            
            // Any type string missing from the map, including one that differs only in letter
            // case, falls back to a plain entity: "Group" yields a group model, but "group" yields
            // a plain entity. The lookup throws if the type is null, because Dictionary rejects
            // null keys.
            Func<IAuthServerObjectFactory, IAuthenticationClientEntity, IAuthServerEntity> convertTo = toEntity;
            Func<IAuthServerObjectFactory, IAuthenticationClientEntity, IAuthServerEntity> mappedConvertTo;
            if(_convertToMap.TryGetValue(clientEntity.type, out mappedConvertTo))
                convertTo = mappedConvertTo;

            return convertTo.Invoke(factory, clientEntity);
        }

        public static IList<IAuthServerUser> toUsers(IAuthServerObjectFactory factory, IList<IAuthenticationClientEntity> entityList)
        {
            return toAuthServerColl<IAuthServerUser>(factory, entityList, toUser);
        }

        public static IList<IAuthServerGroup> toGroups(IAuthServerObjectFactory factory, IList<IAuthenticationClientEntity> entityList)
        {
            return toAuthServerColl<IAuthServerGroup>(factory, entityList, toGroup);
        }

        public static IList<IAuthServerDomain> toDomains(IAuthServerObjectFactory factory, IList<IAuthenticationClientEntity> entityList)
        {
            return toAuthServerColl<IAuthServerDomain>(factory, entityList, toDomain);
        }
        public static IList<IAuthServerSharedLogin> toSharedLogins(IAuthServerObjectFactory factory, IList<IAuthenticationClientEntity> entityList)
        {
            return toAuthServerColl<IAuthServerSharedLogin>(factory, entityList, toSharedLogin);
        }

        /// <summary>
        /// Items in one list may come back as different model classes, each chosen per item by
        /// toHeterogenousEntity.
        /// </summary>
        public static IList<IAuthServerEntity> toHeterogenousEntities(IAuthServerObjectFactory factory, IList<IAuthenticationClientEntity> entityList)
        {
            return toAuthServerColl<IAuthServerEntity>(factory, entityList, toHeterogenousEntity);
        }


        private static IList<T> toAuthServerColl<T>(IAuthServerObjectFactory factory, IList<IAuthenticationClientEntity> entityList, Func<IAuthServerObjectFactory, IAuthenticationClientEntity, T> toT)
        {
            // The result is always a new list, never null. It stays empty when IsNotEmptyList
            // rejects the input; otherwise it holds one converted item for each input item, in the
            // same order.
            List<T> newList = new List<T>();
            if (ObjectUtil.IsNotEmptyList<IAuthenticationClientEntity>(entityList))
            {
                // Sizing the list to the input count up front avoids regrowth while items are
                // added.
                newList.Capacity = entityList.Count;
                foreach(IAuthenticationClientEntity entity in entityList)
                {
                    newList.Add(toT.Invoke(factory, entity));
                }
            }
            return newList;
        }

        private static IDictionary<string, Func<IAuthServerObjectFactory, IAuthenticationClientEntity, IAuthServerEntity>> createConvertToMap()
        {
            IDictionary<string, Func<IAuthServerObjectFactory, IAuthenticationClientEntity, IAuthServerEntity>> convertToMap
                = new Dictionary<string, Func<IAuthServerObjectFactory, IAuthenticationClientEntity, IAuthServerEntity>>();

            convertToMap.Add("Subject", toUser);
            convertToMap.Add("Group", toGroup);
            convertToMap.Add("SharedLogin", toSharedLogin);
            convertToMap.Add("Principal", toEntity);
            convertToMap.Add("Domain", toEntity);
            return convertToMap;
        }


    }

    public class AuthServerObjectFactory : IAuthServerObjectFactory
    {


        public IAuthServerEntity createEntity(string id, string name, string type, string description)
        {
            // The short form used by the conversion helpers; it fixes the state at 0.
            return createEntity(id, name, type, description, 0);
        }
        public IAuthServerEntity createEntity(string id, string name, string type, string description, int state)
        {
            return new Models.AuthServerEntity() { Description = description, ID = id, Name = name, Type = type, State = state };
        }

        /// <summary>
        /// Copies Description, Name, State and ID onto a new model of type T. Type is not copied,
        /// so the result's Type is whatever T's construction leaves. The constraint limits T to
        /// model classes that have a parameterless constructor.
        /// </summary>
        protected T createFromEntity<T>(IAuthServerEntity entity) where T : Models.AuthServerEntity, new()
        {
            T newEntity = new T();
            newEntity.Description = entity.Description;
            newEntity.Name = entity.Name;
            newEntity.State = entity.State;
            newEntity.ID = entity.ID;
            return newEntity;
        }


        public IAuthServerUser createUser(IAuthServerEntity entity, string PrincipalDomainName, string PrincipalUserID)
        {
            Models.AuthServerUser newEntity = createFromEntity<Models.AuthServerUser>(entity);
            newEntity.PrincipalDomainName = PrincipalDomainName;
            newEntity.PrincipalUserID = PrincipalUserID;
            return newEntity;
        }

        public IAuthServerUser createUser(IAuthServerEntity entity)
        {
            // The one-argument overloads fill every extra field with empty strings, or with false
            // for the shared login flags, so objects built through them carry no owner or
            // principal details.
            return createUser(entity, string.Empty, string.Empty);
        }

        public IAuthServerGroup createGroup(IAuthServerEntity entity, string OwnerID, string OwnerName)
        {
            Models.AuthServerGroup newEntity = createFromEntity<Models.AuthServerGroup>(entity);
            newEntity.OwnerID = OwnerID;
            newEntity.OwnerName = OwnerName;
            return newEntity;
        }

        public IAuthServerGroup createGroup(IAuthServerEntity entity)
        {
            return createGroup(entity, string.Empty, string.Empty);
        }

        public IAuthServerDomain createDomain(IAuthServerEntity entity)
        {
            // Domains add nothing beyond the copied base fields.
            return createFromEntity<Models.AuthServerDomain>(entity);
        }

        public IAuthServerPrincipal createPrincipal(IAuthServerEntity entity, string OwnerID, string OwnerName, string DomainName, string DomainCredentialsUserId)
        {
            Models.AuthServerPrincipal newEntity = createFromEntity<Models.AuthServerPrincipal>(entity);
            newEntity.OwnerID = OwnerID;
            newEntity.OwnerName = OwnerName;
            newEntity.DomainName = DomainName;
            newEntity.DomainCredentialsUserId = DomainCredentialsUserId;
            return newEntity;
        }

        public IAuthServerPrincipal createPrincipal(IAuthServerEntity entity)
        {
            return createPrincipal(entity, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        public IAuthServerSharedLogin createSharedLogin(IAuthServerEntity entity, string OwnerID, string OwnerName, string GroupingKey, bool IsOwner, bool MayManage, bool MayConsume, bool HasUserContextFlags)
        {
            Models.AuthServerSharedLogin newEntity = createFromEntity<Models.AuthServerSharedLogin>(entity);
            newEntity.OwnerID = OwnerID;
            newEntity.OwnerName = OwnerName;
            newEntity.GroupingKey = GroupingKey;
            newEntity.IsOwner = IsOwner;
            newEntity.MayManage = MayManage;
            newEntity.MayConsume = MayConsume;
            newEntity.HasUserContextFlags = HasUserContextFlags;
            return newEntity;
        }

        public IAuthServerSharedLogin createSharedLogin(IAuthServerEntity entity)
        {
            return createSharedLogin(entity, string.Empty, string.Empty, string.Empty, false, false, false, false);
        }
    }
}
