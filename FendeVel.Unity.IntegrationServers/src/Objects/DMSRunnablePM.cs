/*
 * Presents a runnable entity in a view with a busy indicator. Name and Type are read through the
 * wrapped Entity, and RunningCount tracks active runs. AnimatedIconVisibility follows whether that
 * count is nonzero, and PropertyChanged is raised for both.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using System;
using System.ComponentModel;

namespace FendeVel.Unity.IntegrationServers.Objects {
    public class DMSRunnablePM : INotifyPropertyChanged
    {
        #region Instance Fields

        private IIconService _iconSvc;
        private int _runningCount = 0;
        private bool _animatedIconVisibility = false;

        #endregion

        #region Construction

        public DMSRunnablePM(IIconService iconSvc)
        {
            _iconSvc = iconSvc;
        }

        #endregion

        #region Instance Properties

        /// <summary>
        /// Must be assigned before Name or Type is read, since both dereference it; changing it
        /// raises no notice.
        /// </summary>
        public IDMSEntity Entity
        {
            get;
            set;
        }

        public string Name
        {
            get
            {
                return Entity.Name;
            }
        }

        public string Type
        {
            get
            {
                return Entity.Type;
            }
        }

        /// <summary>
        /// Zero hides the animated icon and any other value, negative included, shows it. For
        /// example, going 0 to 2 shows it, 2 to 1 keeps it, and 1 to 0 hides it. An unchanged count
        /// raises nothing.
        /// </summary>
        public int RunningCount
        {
            get
            {
                return _runningCount;
            }
            set
            {
                if (value != _runningCount)
                {
                    _runningCount = value;

                    if (_runningCount == 0)
                    {
                        AnimatedIconVisibility = false;
                    }
                    else
                    {
                        AnimatedIconVisibility = true;
                    }

                    FirePropertyChanged("RunningCount");
                }
            }
        }

        /// <summary>
        /// Always the progress animation icon, resolved on every read; it never raises a change
        /// notice.
        /// </summary>
        public virtual Uri StatusIcon
        {
            get
            {
                return _iconSvc.GetIconUri("Status/StatusProgress16.gif");
            }
        }

        public virtual bool AnimatedIconVisibility
        {
            get
            {
                return _animatedIconVisibility;
            }
            set
            {
                if (_animatedIconVisibility == value)
                    return;

                _animatedIconVisibility = value;
                FirePropertyChanged("AnimatedIconVisibility");
            }
        }
        #endregion

        #region On Property Change Event Support

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
