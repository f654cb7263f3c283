/*
 * Backs the data connection options page. The constructor copies three filter settings from the
 * Unity.Common settings into the view, plus one system app config setting read under "DAC". Save
 * writes the view's values back to the same places. The view's ExpandFedDSNs flag is the inverse
 * of the DISABLESYSCATENUM setting. IsTablePrefixValid hands validation to a filter service and
 * logs rejected values.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.Options;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using FendeVel.Framework.Logging;
using FendeVel.Windows.Forms.FilterConnectionView;
using FendeVel.Framework.Commands;

namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions
{
    public class DatabaseConnectionOptionsPresenter : AbstractOptionsPresenter, IDatabaseConnectionOptionsPresenter
    {
        #region Fields

            private IDatabaseConnectionOptionsView _optionsView;
            private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            /// <summary>
            /// Each presenter gets its own filter service, used only for prefix validation.
            /// </summary>
            private DatabaseConnectionFilterService _svcFilter = new DatabaseConnectionFilterService();

        #endregion Fields 

        #region Constructors (1)

            public DatabaseConnectionOptionsPresenter(IUnityContainer container,
                    IDatabaseConnectionOptionsView view, 
                    IEventAggregator eventAggregator,
                    IRegionManager mgrRegion)
            {
                base.View = view;
                base.Name = "Data Connections";

                // Keep a reference to the view
                _optionsView = view;
                _optionsView.Model = this;
                _optionsView.TableTypeFilter = Unity.Common.Properties.Settings.Default.TableTypeFilter;
                _optionsView.TablePrefixFilter = Unity.Common.Properties.Settings.Default.TablePrefixFilter;

                //get set filter vertion size
                _optionsView.DefaultFilterSize = Unity.Common.Properties.Settings.Default.DbDefaultFilterSize;

                //Set System Catalog by
                string _setting = Unity.DotNetCurVer.DFCurVer.ReadSystemAppConfigSetting("DAC", "DISABLESYSCATENUM");

                // The comparison runs after trimming and is case-sensitive. An empty value or "
                // FALSE " sets ExpandFedDSNs to true, while "false", "TRUE" or any other text sets
                // it to false.
                if (_setting.Trim().Length == 0 || _setting.Trim().Equals("FALSE"))
                {
                    _optionsView.ExpandFedDSNs = true;
                }
                else
                {
                    _optionsView.ExpandFedDSNs = false;
                }
            }

        #endregion Constructors 

        #region Methods (2)

        // Public Methods (2) 

            public override void Save()
            {
                //Save Filter vertion
                Unity.Common.Properties.Settings.Default.DbDefaultFilterSize = _optionsView.DefaultFilterSize;
                Unity.Common.Properties.Settings.Default.TableTypeFilter = this._optionsView.TableTypeFilter;
                Unity.Common.Properties.Settings.Default.TablePrefixFilter = this._optionsView.TablePrefixFilter;

                //Save system catalog by setting
                string _value;
                // This inverts the constructor's mapping and writes exactly "FALSE" or "TRUE", so
                // a saved true reads back as true on the next load.
                if (_optionsView.ExpandFedDSNs == true)
                {
                    _value = "FALSE";
                }
                else
                {
                    _value = "TRUE";
                }
                // The app config value is written before the settings are saved, so it is stored
                // even if the Save call below fails.
                Unity.DotNetCurVer.DFCurVer.WriteSystemAppConfigSetting("DAC", "DISABLESYSCATENUM", _value);

                // The filter values above were set on the Unity.Common settings, so those are saved.
                Unity.Common.Properties.Settings.Default.Save();

            }

            /// <summary>
            /// Returns the filter service's result unchanged, and strErrorFilter holds whatever the
            /// service put out. Only a rejected filter is logged, at error level.
            /// </summary>
            public bool IsTablePrefixValid(string filter, out string strErrorFilter)
            {
                bool _goodValue = _svcFilter.ValidateFilter(filter, out strErrorFilter);

                if (_goodValue == false)
                {
                    this.log.Error("Filter string is too long : " + strErrorFilter);
                }

                return _goodValue;
            }
        #endregion Methods 
    }
}
