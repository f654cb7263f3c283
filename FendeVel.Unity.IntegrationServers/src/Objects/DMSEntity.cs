using System;
using System.ComponentModel;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects {

    /// <summary>
    /// Standard implementation of <see cref="IDMSEntity"/>
    /// </summary>
    public class DMSEntity : IDMSEntity, IEquatable<DMSEntity>, INotifyPropertyChanged {
        #region Members

        private IIconService _iconSvc;

        private IUnityContainer _container;

        public DMSEntity(IUnityContainer container) {
            _container = container;
            // The icon service is resolved at construction, so it must be registered in the
            // container before any entity is built.
            _iconSvc = container.Resolve<IIconService>();
        }
        #endregion
        #region IDMSEntity Interface

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public string ID {
            // The ID is the service ID, container type and path joined by ':', for example
            // "7:Batch:Data\x.ddf"; Name and Type do not count toward equality.
            get { return string.Format(@"{0}:{1}:{2}", SvcID, ContainerType, Path); }
        }

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public string SvcID { get; set; }

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public string ContainerType { get; set; }

        /// <summary>
        /// See <see cref="IDMSEntity"/> for more info.
        /// </summary>
        public bool IsWSDLCreated { get; set; }

        #endregion

        #region base class overrides

        /// <summary>
        /// Formats values into an human readable textual representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format(@"Name={0}|Type={1}|ID={2}|Path={3}|SvcID={4}|ContainerType={5}", Name, Type, ID, Path, SvcID, ContainerType);
        }

        #region IEquatable<DMSEntity> Interface

        /// <summary>
        /// Compares this object against another to determine if it is equal or not.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(object other) {
            DMSEntity otherIde = other as DMSEntity;
            return (null != otherIde ? Equals(otherIde) : false);
        }

        /// <summary>
        /// Compares this object against another to determine if it is equal or not.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(DMSEntity other) {
            if (null == other) {
                return false;
            }
            // Equality goes by ID, so changing SvcID, ContainerType or Path changes the hash code
            // of an entity already stored in a set or dictionary.
            return ID.Equals(other.ID);
        }

        /// <summary>
        /// Hash code used for inexpensive comparisons when used in hash code type collections.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() {
            return ID.GetHashCode();
        }

        #endregion IEquatable<DMSEntity> Interface

        #region Operator overrides

        /// <summary>
        /// The reference checks come first, so a null on either side never reaches Equals.
        /// </summary>
        public static bool operator == (DMSEntity e1, DMSEntity e2) {
            if (ReferenceEquals(e1, e2))
                return true;

            if (ReferenceEquals(e1, null))
                return false;

            if (ReferenceEquals(e2, null))
                return false;

            return e1.Equals(e2);
        }

        public static bool operator != (DMSEntity e1, DMSEntity e2) {
            if (ReferenceEquals(e1, e2))
                return false;

            if (ReferenceEquals(e1, null))
                return true;

            if (ReferenceEquals(e2, null))
                return true;

            return !e1.Equals(e2);
        }

        #endregion Operator overrides

        #endregion base class overrides

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Members
    }
}
