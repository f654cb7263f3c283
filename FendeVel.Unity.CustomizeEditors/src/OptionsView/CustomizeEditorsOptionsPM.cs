/*
 * Holds the editor's option settings and raises PropertyChanged so bound views can update. Two
 * pairs of either-or flags each read from one shared backing field: localeFilterLevel for the
 * locale filter and limitedSolutionMaxNumber for the solution limit. A change to either flag in a
 * pair fires notifications for both, so radio-style bindings stay in step. The auto-properties
 * raise no notifications when set.
 */
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.OptionsView
{
    public class CustomizeEditorsOptionsPM : INotifyPropertyChanged
    {
        /// <summary>
        /// 获取设置是否决定在目录项中显示完整信息。
        /// </summary>
        public bool ShowFullDescriptionsInCategory { get; set; }

        /// <summary>
        /// Shared by the two locale flags: 1 makes ShowFilesForDefLocaleUp true and 2 makes
        /// ShowFilesForAllLocale true. Any other value, including the default 0, makes both read
        /// false. Assigning it directly raises no notifications.
        /// </summary>
        internal int localeFilterLevel;

        /// <summary>
        /// Both names are raised because changing the shared level can flip both getters at once.
        /// </summary>
        private void UpdateVaultFileFilter()
        { 
            FirePropertyChanged("ShowFilesForDefLocaleUp");
            FirePropertyChanged("ShowFilesForAllLocale");
        }

        /// <summary>
        /// 获取设置是否决定在vaultFileSelection中只显示系统语言的文件。
        /// </summary>
        public bool ShowFilesForDefLocaleUp
        {
            get
            {
                return localeFilterLevel == 1;
            }
            set
            {
                // Only true is acted on and false is ignored. Clearing this option happens when
                // the other flag's setter moves the level.
                if (value)
                {
                    localeFilterLevel = 1;
                    UpdateVaultFileFilter();
                }
            }
        }

        /// <summary>
        /// 获取设置是否决定在vaultFileSelection中显示所有语言的文件。
        /// </summary>
        public bool ShowFilesForAllLocale
        {
            get 
            {
                return localeFilterLevel == 2;
            }
            set 
            {
                if (value)
                {
                    localeFilterLevel = 2;
                    UpdateVaultFileFilter();
                }
            }
        }

        /// <summary>
        /// 获取设置用户想要在属性range items里面显示的长度。
        /// </summary>
        public int RangeDisplayLength { get; set; }

        /// <summary>
        /// Backs both solution-limit flags. It starts false, so UnlimitedSolutionMaxNumber
        /// initially reads true.
        /// </summary>
        private bool limitedSolutionMaxNumber = false;

        private void UpdateSltNumber()
        {
            FirePropertyChanged("UnlimitedSolutionMaxNumber");
            FirePropertyChanged("LimitedSolutionMaxNumber");
        }

        /// <summary>
        /// 获取设置是否不限制最大解决方案数。
        /// </summary>
        public bool UnlimitedSolutionMaxNumber
        {
            get { return !limitedSolutionMaxNumber; }
            set 
            {
                // Acts only when the value would change. For example, with the field false,
                // setting Unlimited to false passes this check, sets the field to true and
                // notifies both flags. Setting Unlimited to true does nothing.
                if (limitedSolutionMaxNumber == value)
                {
                    limitedSolutionMaxNumber = !value;
                    UpdateSltNumber();
                }
            }
        }

        /// <summary>
        /// 获取设置是否限制最大解决方案数。
        /// </summary>
        public bool LimitedSolutionMaxNumber
        {
            get { return limitedSolutionMaxNumber; }
            set 
            {
                if (limitedSolutionMaxNumber != value)
                {
                    limitedSolutionMaxNumber = value;
                    UpdateSltNumber();
                }
            }
        }

        /// <summary>
        /// 获取设置用户所设置的solution最大数。
        /// </summary>
        public int MaxNumberSolution { get; set; }

        /// <summary>
        /// 获取设置在跳出警告view提示加载QKB是否proceed。
        /// </summary>
        public bool IsWarnQKBReload { get; set; }

        /// <summary>
        /// 获取设置加载过程中是否决定知道解析过程中的信息。
        /// </summary>
        public bool IsShowLogWhenLoading { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void FirePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
