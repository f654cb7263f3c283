/*
 * Wraps a repository path as an entity whose name and type are read from that path. It can
 * optionally be linked to a server entity, whose ID then replaces the path as its identity.
 */
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSPathEntity : IDMSPathEntity
    {
        private PathURL path;

        public DMSPathEntity(PathURL url)
        {
            Path = url;
            // Starts unlinked, so ID begins as the path's string form.
            ServerEntity = null;
        }

        public PathURL Path
        {
            get { return path; }
            private set 
            {
                if (path == value) return;

                path = value; 
                    // Name and Type are derived from the path, so one path change notifies all
                    // three properties.
                    FirePropertyChanged("Path");
                    FirePropertyChanged("Name");
                    FirePropertyChanged("Type");
                }
            }

        public string Name
        {
            get { return path.GetObjectName(); }
        }

        public string Type
        {
            get { return path.ObjectType; }
        }

        public string ID
        {
            // Without a linked server the path's string form is the ID; once ServerEntity is set,
            // its ID is used instead.
            get { return ServerEntity == null ? Path.ToString() : ServerEntity.ID; }
        }

        public IDMSEntity ServerEntity
        {
            get; 
            set;
        }

        #region " INotifyPropertyChanged "
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
