/*
 * Lets the user pick a quality knowledge base directory and a set of its locales, then hands the
 * choice back through OpenPath and OpenLocales. LoadQKBs fills the left list from user and system
 * config lists. Selecting an entry clears the locale list and starts backgroundLoadLocales, which
 * reads a per-user locale cache or asks Qkb and records the answer in that cache; the completion
 * handler then fills the checkbox list while the timer animates the progress bar. The ItemCheck,
 * ItemChecked and select-all handlers keep unlicensed locales unchecked and the select-all box in
 * step with the items. Splitter position and column widths, along with whatever SaveState and
 * LoadState keep, are stored on closing and read back in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

using FendeVel.BlueFusionPP;
using FendeVel.Unity.DotNetCurVer;

namespace FendeVel.Controls.Forms
{
    public partial class OpenQKBForm : FendeVel.Controls.Forms.FormEx
    {
        /// <summary>
        /// Config section for the QKB list and the locale cache; KEY_QKBLIST names a ';'-separated
        /// list of keys whose values are "name;path".
        /// </summary>
        private const string SECTION_QKB = "QKB";
        private const string KEY_QKBLIST = "QKBLIST";
        /// <summary>
        /// KEY_LOCCACHELIST holds ';'-separated keys made of KEY_LOCCACHE_PREFIX plus a number,
        /// such as "LOCCACHEKEY_1;LOCCACHEKEY_2"; each key's value is "path;en-US|fr-FR_NL|", where
        /// "_NL" marks a locale that was not licensed.
        /// </summary>
        private const string KEY_LOCCACHELIST = "LOCCACHELIST";
        private const string KEY_LOCCACHE_PREFIX = "LOCCACHEKEY_";

        /// <summary>
        /// ISO names split from the '|'-separated constructor argument; locales whose ISO name
        /// matches one of these exactly start checked.
        /// </summary>
        private string[] defaultlocales;
        private string defaultqkb;
        private FlagIcons flagicons;
        private string productname;
        /// <summary>
        /// When set, OnClickButtonNext refuses to close with no locale checked instead of asking
        /// whether to continue.
        /// </summary>
        private bool requirelocale;
        private bool isEdit;
        /// <summary>
        /// Turns on the live lock lookups in LoadLocaleCache, the "[In use]" marking and the
        /// read-only warning when Open is clicked.
        /// </summary>
        private bool showlocked;

        /// <summary>
        /// Both are set only by OnClickButtonNext; openlocales is a '|'-joined list of ISO names
        /// with no trailing separator.
        /// </summary>
        private string openpath;
        private string openlocales;

        public bool ShowLocked
        {
            set { this.showlocked = value; }
            get { return this.showlocked; }
        }

        public string OpenPath
        {
            get { return openpath; }
        }

        public string OpenLocales
        {
            get { return openlocales; }
        }

        /// <summary>
        /// defaultlocales is a '|'-separated list of ISO names; defaultqkb is a directory that
        /// OnFormLoad compares against the listed paths.
        /// </summary>
        public OpenQKBForm(string productname, Icon icon, string defaultqkb, string defaultlocales, bool requirelocale)
        {
            InitializeComponent();
            flagicons = new FlagIcons();

            this.productname = productname;
            this.requirelocale = requirelocale;
            this.Text = FendeVel.Controls.Properties.Resources.OpenQKBForm_Title + productname;
            this.Icon = icon;

            LoadState();

            // Both lists share one flag image list so an index from FlagIcons.GetFlagIndex means
            // the same image in either.
            listViewQKB.SmallImageList = flagicons.GetFlagImages();
            listViewQKB.AutoSorting = true;
            LoadColumnWidths(listViewQKB);

            listViewLocales.SmallImageList = listViewQKB.SmallImageList;
            listViewLocales.AutoSorting = true;
            LoadColumnWidths(listViewLocales);

            // A saved splitter of 25 or less, or no saved value, falls back to two thirds of the
            // form width; a 500-pixel-wide form gives 330.
            int splitter = 0;
            string tmpval = DFCurVer.ReadUserConfigSetting(productname, "OpenQKBFormSplitter");
            if (tmpval.Length > 0)
            {
                splitter = Convert.ToInt32(tmpval);
            }

            if (splitter <= 25)
            {
                splitContainer1.SplitterDistance = (int)(this.Width * .66);
            }
            else
            {
                splitContainer1.SplitterDistance = splitter;
            }

            // Open and reload stay disabled until a QKB is selected and its locale load has
            // finished.
            this.buttonOK.Enabled = false;
            this.toolStripButtonReloadDisk.Enabled = false;

            this.defaultlocales = defaultlocales.Split('|');
            this.defaultqkb = defaultqkb;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.LoadQKBs();

            // these two commands need to run after LoadQKBs to get rid of the
            // required reverse sorting on form load that occurs when sorting
            // the items currently in the listview control
            this.listViewQKB.SetSorted(0);
            this.listViewLocales.SetSorted(0);

            // Matching trims trailing backslashes and ignores case, so a default of "C:\QKB\"
            // selects an entry listed as "c:\qkb"; the first match wins, and selecting it raises
            // SelectedIndexChanged, which starts the locale load.
            string path = string.Empty;
            if (defaultqkb != null)
            {
                path = defaultqkb.TrimEnd('\\');
            }

            foreach (ListViewItem item in this.listViewQKB.Items)
            {
                string testpath = item.SubItems[1].Text.TrimEnd('\\');
                if (string.Compare(testpath, path, true) == 0)
                {
                    item.Selected = true;
                    return;
                }
            }            
        }

        /// <summary>
        /// Runs for Open, Cancel and the window's close box alike, so layout is kept however the
        /// dialog ends.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveState();
            this.SaveColumnWidths(listViewQKB);
            this.SaveColumnWidths(listViewLocales);
            DFCurVer.WriteUserSetting(productname, "OpenQKBFormSplitter", splitContainer1.SplitterDistance.ToString());
        }

        // Click the next button (open)
        private void OnClickButtonNext(object sender, EventArgs e)
        {
            // With no QKB selected the dialog still closes with OK, and OpenPath and OpenLocales
            // keep the values they had.
            if (listViewQKB.SelectedItems.Count > 0)
            {
                openpath = listViewQKB.SelectedItems[0].SubItems[1].Text;

                // ensure a locale is selected
                ListView.CheckedListViewItemCollection checkedItems = listViewLocales.CheckedItems;
                // Without requirelocale the user may confirm opening with no locales; with it, the
                // form warns and stays open.
                if (checkedItems.Count == 0 && !requirelocale)
                {
                    if (PopupMessageBox.YesNoQuestion(FendeVel.Controls.Properties.Resources.OpenQKBForm_NoLocalesSelected) == DialogResult.No)
                        return;
                }
                else if (checkedItems.Count == 0 && requirelocale)
                {
                    PopupMessageBox.Warning(FendeVel.Controls.Properties.Resources.OpenQKBForm_LocaleRequired);
                    return;
                }

                // check locked
                bool foundlocked = false;
                string warnmsg = "The following locales are already in use and will be opened in read-only mode.\n\n";
                openlocales = string.Empty;
                // Builds e.g. "en-US|fr-FR|" and trims it to "en-US|fr-FR"; locked locales are
                // collected only when showlocked is on, and a No answer to the warning keeps the
                // dialog open.
                foreach (ListViewItem item in checkedItems)
                {
                    LocalePair lp = (LocalePair)item.Tag;

                    openlocales += lp.GetISOName();
                    openlocales += "|";

                    if (showlocked && lp.GetIsLockedByOther())
                    {
                        foundlocked = true;
                        warnmsg += lp.GetDescription() + "\n";
                    }
                }
                openlocales = openlocales.Trim('|');
                if (foundlocked)
                {
                    warnmsg += "\nWould you like to continue?";
                    if (PopupMessageBox.YesNoQuestion(warnmsg) == DialogResult.No)
                        return;
                }

            }


            // Also reached through ItemActivate on the QKB list, which calls this handler
            // directly.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        // Click the cancel button
        private void OnClickButtonCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // Load the QKB list
        private void LoadQKBs()
        {
            listViewQKB.Items.Clear();

            try
            {
                // User entries go in first and items are keyed by name, so a system entry with the
                // same name is skipped; user entries get image 2 and system ones image 3. An entry
                // value without a ';' makes list[1] throw, which ends the whole load at the catch
                // below with a warning.
                string userqkb = DFCurVer.ReadUserConfigSetting(SECTION_QKB, KEY_QKBLIST);
                if (userqkb.Length > 0)
                {
                    string[] qkbkeys = userqkb.Split(';');
                    foreach (string qkbkey in qkbkeys)
                    {
                        string qkb = DFCurVer.ReadUserConfigSetting(SECTION_QKB, qkbkey);
                        if(qkb.Length == 0)
                            continue;

                        string[] list = qkb.Split(';');
                        string name = list[0].Trim();
                        string path = list[1].Trim();

                        if (!listViewQKB.Items.ContainsKey(name))
                        {
                            ListViewItem item = listViewQKB.Items.Add(name, name, 2);
                            item.SubItems.Add(path);
                            item.ImageIndex = 2; // folder
                        }
                    }
                }

                string adminqkb = DFCurVer.ReadSystemConfigSetting(SECTION_QKB, KEY_QKBLIST);
                if (adminqkb.Length > 0)
                {
                    string[] qkbkeys = adminqkb.Split(';');
                    foreach (string qkbkey in qkbkeys)
                    {
                        string qkb = DFCurVer.ReadSystemConfigSetting(SECTION_QKB, qkbkey);
                        if(qkb.Length == 0)
                            continue;

                        string[] list = qkb.Split(';');
                        string name = list[0].Trim();
                        string path = list[1].Trim();

                        if (!listViewQKB.Items.ContainsKey(name))
                        {
                            ListViewItem item = listViewQKB.Items.Add(name, name, 2);
                            item.SubItems.Add(path);
                            item.ImageIndex = 3; // shield folder
                        }
                    }
                }


                // Gives the QKB list focus once it is filled.
                listViewQKB.Select();

            }
            catch (Exception ex)
            {
                PopupMessageBox.Warning("Unable to load the QKB list.\r\n\r\n" + ex.Message);
            }
        }

        // Background Load Locales

        private void OnBeginBackgroundLoadLocales(string path)
        {
            // Disabling the QKB list stops the selection from changing mid-load, which would call
            // RunWorkerAsync on a busy worker and throw; the completion handler enables it again.
            listViewQKB.Enabled = false;
            OnStartTimer(FendeVel.Controls.Properties.Resources.OpenQKBForm_StatusRetrievingLocales);

            this.backgroundLoadLocales.RunWorkerAsync(path);
        }

        /// <summary>
        /// Runs on the worker thread. The result is null when Qkb fails to start, otherwise a pair
        /// of the locale list (null when nothing could be read) and an error message (null when
        /// there was none).
        /// </summary>
        private void OnDoWorkBackgroundLoadLocales(object sender, DoWorkEventArgs e)
        {
            string path = (string)e.Argument;

            // check for qkb init errors
            Qkb qkb = null;
            try
            {
                qkb = Qkb.Instance(false);
            }
            catch (Exception exc)
            {
                PopupMessageBox.Error("QKB initialization failure", exc);
                e.Result = null;
                return;
            }

            List<LocalePair> availablelocales = null;
            string errmsg = null;
            StringBuilder licerrmsg = new StringBuilder();
            
            try
            {
                // first check cache
                availablelocales = LoadLocaleCache(path, licerrmsg);
                if (licerrmsg.Length > 0)
                    errmsg = "Licensing errors occurred while attempting to\nretrieve the locale list:\n\n" + licerrmsg.ToString();

                // if not cached, ask QKB
                if (availablelocales == null)
                {
                    availablelocales = qkb.AvailableLocalesFromPath(path, true, false);
                    UpdateLocaleCache(path, availablelocales);
                }
            }
            catch (Exception)
            {
                // A failure in either the cache read or the query is reported as a bad path;
                // availablelocales keeps whatever it held before the throw.
                errmsg = String.Format(FendeVel.Controls.Properties.Resources.OpenQKBForm_BadPath, path);
            }

            e.Result = new KeyValuePair<List<LocalePair>, string>(availablelocales, errmsg);
        }

        /// <summary>
        /// Writes the locales of path into the cache, overwriting an entry whose path matches
        /// ignoring case or else appending a new numbered key; any exception is swallowed, leaving
        /// whatever was written up to that point.
        /// </summary>
        private void UpdateLocaleCache(string path, List<LocalePair> availablelocales)
        {

            try
            {
                StringBuilder locs = new StringBuilder();
                bool licensed;
               
                // Unlicensed locales get "_NL" so LoadLocaleCache can rebuild the licensed flag,
                // giving e.g. "en-US|fr-FR_NL|".
                foreach (LocalePair l in availablelocales)
                {
                    licensed = l.GetIsLicensed();

                    if (licensed)
                        locs.Append(l.GetISOName() + "|");
                    else
                        locs.Append(l.GetISOName() + "_NL|");
                }

                bool cachedPath = false;
                // maxIndex ends above every listed key: for "LOCCACHEKEY_1;LOCCACHEKEY_2" it goes
                // 1, max with 1, up to 2, max with 2, up to 3, so a new entry gets LOCCACHEKEY_3.
                // Keys with empty values skip the increment.
                int maxIndex = 1;

                string locList = DFCurVer.ReadUserConfigSetting(SECTION_QKB, KEY_LOCCACHELIST);
                if (locList.Length > 0)
                {
                    string[] locKeys = locList.Split(';');
                    foreach (string key in locKeys)
                    {
                        string locKey = key.Trim();
                        string[] idParts = locKey.Split('_');
                        if (idParts.Length == 2)
                        {
                            int num = Convert.ToInt32(idParts[1]);
                            maxIndex = maxIndex < num ? num : maxIndex;
                        }

                        string cachedLocs = DFCurVer.ReadUserConfigSetting(SECTION_QKB, locKey);
                        if (cachedLocs.Length == 0)
                            continue;

                        string[] qkbAndLocs = cachedLocs.Split(';');
                        // Only values with exactly one ';' are considered; a matching entry is
                        // rewritten under its existing key.
                        if (qkbAndLocs.Length == 2)
                        {
                            string qkb = qkbAndLocs[0].Trim();
                            // compare strings ignoring case in case the path got changed (bruised/rainbowed)
                            if (qkb.Equals(path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                string value = qkb + ";" + locs.ToString();
                                DFCurVer.WriteUserSetting(SECTION_QKB, locKey, value);
                                cachedPath = true;
                            }
                        }

                        maxIndex++;
                    }
                }

                // if not found in cache update the list
                if (!cachedPath)
                {
                    string newKey = KEY_LOCCACHE_PREFIX + maxIndex.ToString();
                    string newValue = path + ";" + locs.ToString();
                    // Appends the new key to the existing list, or starts the list with it when
                    // none exists.
                    string link = locList.Length > 0 ? locList + ";" : "";

                    DFCurVer.WriteUserSetting(SECTION_QKB, KEY_LOCCACHELIST, link + newKey);
                    DFCurVer.WriteUserSetting(SECTION_QKB, newKey, newValue);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns null when there is no cache list, no entry for path, or nothing to split, which
        /// tells the worker to query Qkb; otherwise returns the cached locales, or those built
        /// before an exception.
        /// </summary>
        private List<LocalePair> LoadLocaleCache(string path, StringBuilder errmsg)
        {
            List<LocalePair> retVal = new List<LocalePair>();

            try
            {
                // get locale keys from cache
                bool pathFound = false;
                string locs = "";

                string locKeyList = DFCurVer.ReadUserConfigSetting(SECTION_QKB, KEY_LOCCACHELIST);
                if (locKeyList.Length == 0)
                    return null;

                string[] locKeys = locKeyList.Split(';');
                foreach (string locKey in locKeys)
                {
                    string qkbAndLocs = DFCurVer.ReadUserConfigSetting(SECTION_QKB, locKey);
                    if (qkbAndLocs.Length == 0)
                        continue;

                    string[] qkbAndLocsArr = qkbAndLocs.Split(';');
                    // compare strings ignoring case in case the path got changed (bruised/rainbowed)
                    if (qkbAndLocsArr.Length == 2 && qkbAndLocsArr[0].Equals(path, StringComparison.CurrentCultureIgnoreCase))
                    {
                        pathFound = true;
                        locs = qkbAndLocsArr[1];
                        break;
                    }
                }

                if (!pathFound)
                {
                    return null;
                }

                string[] locsArr = locs.Split('|');
                if (locsArr == null || locsArr.Length == 0)
                {
                    return null;
                }

                Qkb qkb = Qkb.Instance(false);
                bool licensed = true;
                string isoname;

                // Drops any messages already in the caller's builder so only this read's licensing
                // messages are reported.
                errmsg.Remove(0, errmsg.Length);

                foreach (string l in locsArr)
                {
                    if (l.Length > 0)
                    {
                        // "fr-FR_NL" becomes "fr-FR" with licensed false; empty fragments, such as
                        // the one after a trailing '|', are skipped.
                        if (l.Contains("_NL"))
                        {
                            licensed = false;
                            isoname = l.Replace("_NL", "");
                        }
                        else
                        {
                            licensed = true;
                            isoname = l;
                        }

                        bool lockedByOther = false;

                        // Lock state is not stored in the cache; it is asked of Qkb on each load
                        // while showlocked is on.
                        if (showlocked)
                        {
                            string msg = "";
                            lockedByOther = qkb.GetIsLockedByOther(isoname, path, msg);
                            if (msg.Length > 0)
                            {
                                errmsg.Append(l + ": " + msg + "\n\n");
                            }
                        }

                        // Descriptions come from Qkb by ISO name; the cache holds only names and
                        // licensed flags.
                        LocalePair lp = new LocalePair(isoname, "", qkb.GetDescriptionFromISO(isoname), licensed, lockedByOther);
                        retVal.Add(lp);
                    }
                }
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Drops the cache entry for path and rewrites the rest under consecutive keys from
        /// LOCCACHEKEY_1: entries A, B, C under _1, _2, _3 with B removed become A under _1 and C
        /// under _2. Empty or malformed entries also leave the list; keys past the new count keep
        /// their old values but are no longer listed.
        /// </summary>
        private void RemoveLocaleCache(string path)
        {
            try
            {
                // remove qkb path from the cache list and renumber the remaining keys
                StringBuilder list = new StringBuilder();
                string locKeyList = DFCurVer.ReadUserConfigSetting(SECTION_QKB, KEY_LOCCACHELIST);
                if (locKeyList.Length == 0)
                    return;

                string[] locKeys = locKeyList.Split(';');
                int idnum = 1;
                foreach (string key in locKeys)
                {
                    string qkbAndLocs = DFCurVer.ReadUserConfigSetting(SECTION_QKB, key);
                    if (qkbAndLocs.Length == 0)
                        continue;

                    string[] qkbAndLocsArr = qkbAndLocs.Split(';');
                    if (qkbAndLocsArr.Length == 2)
                    {
                        if (!qkbAndLocsArr[0].Equals(path, StringComparison.CurrentCultureIgnoreCase))
                        {
                            string newKeyName = KEY_LOCCACHE_PREFIX + idnum.ToString();
                            DFCurVer.WriteUserSetting(SECTION_QKB, newKeyName, qkbAndLocs);
                            if (list.Length > 0)
                                list.Append(";");
                            list.Append(newKeyName);
                            idnum++;
                        }
                    }
                }

                DFCurVer.WriteUserSetting(SECTION_QKB, KEY_LOCCACHELIST, list.ToString());
            }
            catch { }
        }

        /// <summary>
        /// Controls are enabled again before the result is read, so they come back even when the
        /// worker returned null.
        /// </summary>
        private void OnRunWorkerCompletedBackgroundLoadLocales(object sender, RunWorkerCompletedEventArgs e)
        {
            OnStopTimer();
            listViewQKB.Enabled = true;
            this.buttonOK.Enabled = true;
            this.toolStripButtonReloadDisk.Enabled = true;

            if (e.Result == null)
                return;

            KeyValuePair<List<LocalePair>, string> results = (KeyValuePair<List<LocalePair>, string>)e.Result;

            string errmsg = results.Value;
            // An error disables Open; if a list came back anyway, the locales are still shown.
            if (errmsg != null && errmsg.Length > 0)
            {
                this.buttonOK.Enabled = false;
                PopupMessageBox.Warning(errmsg);
                if (results.Key == null)
                    return;
            }

            foreach (LocalePair lp in results.Key)
            {
                // Exact, case-sensitive comparison against the constructor's default ISO names.
                bool isdefault = false;
                foreach (string defaultisoname in this.defaultlocales)
                {
                    if (defaultisoname == lp.GetISOName())
                        isdefault = true;
                }

                ListViewItem item = this.listViewLocales.Items.Add(lp.GetDescription());
                // Tag is set only after Checked, so the ItemCheck guard finds no LocalePair for
                // this change; the explicit uncheck below is what keeps unlicensed locales off.
                item.Checked = isdefault;
                item.Tag = lp;
                item.ImageIndex = FlagIcons.GetFlagIndex(lp.GetISOName());
                // A locale that is both locked and unlicensed ends up gray with both suffixes.
                if (showlocked && lp.GetIsLockedByOther())
                {
                    item.Text += " [In use]";
                    item.ForeColor = Color.DarkRed;
                }
                if (!lp.GetIsLicensed())
                {
                    item.Text += " [Not licensed]";
                    item.ForeColor = Color.Gray;
                    item.Checked = false;
                }
            }

            // Returns focus to the QKB list and scrolls the first checked locale into view.
            listViewQKB.Select();
            if (listViewLocales.CheckedItems.Count > 0)
            {
                listViewLocales.TopItem = listViewLocales.CheckedItems[0];
            }
        }

        // timer methods

        private void OnStartTimer(string message)
        {
            // Shows the status line and progress bar and disables Open and reload; the completion
            // handler enables them again after OnStopTimer.
            this.label2.Text = message;
            this.label2.Visible = true;
            this.progressBar1.Visible = true;
            this.Cursor = Cursors.WaitCursor;
            this.buttonOK.Enabled = false;
            this.toolStripButtonReloadDisk.Enabled = false;
            timer1.Start();
        }

        private void OnTickTimer(object sender, EventArgs e)
        {
            try
            {
                // With Step 1 and the default Maximum of 100 the bar wraps to Minimum every 100
                // ticks, about ten seconds at the default 100 ms interval.
                this.progressBar1.PerformStep();
                if (this.progressBar1.Value >= this.progressBar1.Maximum)
                {
                    this.progressBar1.Value = this.progressBar1.Minimum;
                }
            }
            catch { }
        }

        private void OnStopTimer()
        {
            // Only hides the busy indicators; enabling buttons is left to the completion handler.
            timer1.Stop();
            this.label2.Visible = false;
            this.label2.Visible = false;
            this.progressBar1.Visible = false;
            this.Cursor = Cursors.Default;            
        }

        private void OnItemActivateQKB(object sender, EventArgs e)
        {
            OnClickButtonNext(this, e);
        }

        /// <summary>
        /// Clearing first means locales from the previous QKB never show under a new selection,
        /// even when the new entry loads nothing.
        /// </summary>
        private void OnSelectedIndexChangedList(object sender, EventArgs e)
        {
            // clear locales
            this.listViewLocales.Items.Clear();

            if (listViewQKB.SelectedItems == null || listViewQKB.SelectedItems.Count == 0)
            {
                this.buttonOK.Enabled = false;
                this.toolStripButtonReloadDisk.Enabled = false;
                return;
            }

            string path = listViewQKB.SelectedItems[0].SubItems[1].Text;
            // An entry with no directory enables reload but starts no load.
            if (path.Length == 0)
            {
                this.toolStripButtonReloadDisk.Enabled = true;
                return;
            }

            OnBeginBackgroundLoadLocales(path);
        }

        /// <summary>
        /// Disables the timer that raised it so each start reloads the QKB list once.
        /// </summary>
        private void DelayReload(object sender, EventArgs e)
        {
            Timer caller = (Timer)sender;
            caller.Enabled = false;
            this.LoadQKBs();
        }

        /// <summary>
        /// Delete is swallowed; F2 starts editing the selected QKB's name, which LabelEdit on the
        /// list allows.
        /// </summary>
        private void OnKeyUpListViewQKB(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }

            if (e.KeyCode == Keys.F2)
            {
                e.Handled = true;
                if (listViewQKB.SelectedItems.Count > 0)
                {
                    listViewQKB.SelectedItems[0].BeginEdit();
                }
            }
        }

        /// <summary>
        /// Compares the directory column ignoring case; when isEdit is set the selected item itself
        /// is skipped, so an entry being edited does not count as its own duplicate.
        /// </summary>
        public bool QKBDirAlreadyInList(string dir)
        {
            foreach (ListViewItem item in listViewQKB.Items)
            {
                if (item.SubItems[1].Text.Equals(dir, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (!isEdit || item != listViewQKB.SelectedItems[0])
                        return true;
                    else
                        continue;
                }
            }

            return false;
        }

        /// <summary>
        /// Reload is enabled only while a QKB is selected. Removing the cache entry makes the
        /// re-run selection handler miss the cache, query Qkb and write a fresh entry.
        /// </summary>
        private void OnClickToolStripButtonReloadFromDisk(object sender, EventArgs e)
        {
            string path = listViewQKB.SelectedItems[0].SubItems[1].Text;
            if (path.Length == 0)
            {
                this.toolStripButtonReloadDisk.Enabled = true;
                return;
            }

            RemoveLocaleCache(path);
            this.OnSelectedIndexChangedList(sender, e);
        }

        private void OnCheckChangedSelectAll(object sender, EventArgs e)
        {
            // ItemChecked is unhooked while each item is set, so the per-item handler does not
            // switch the box to Indeterminate partway through the loop.
            listViewLocales.ItemChecked -= new ItemCheckedEventHandler(listViewLocales_ItemChecked);

            // Indeterminate is set only by listViewLocales_ItemChecked; that change also raises
            // this handler, and skipping it leaves the items as the user checked them.
            if (checkBoxSelect.CheckState != CheckState.Indeterminate)
            {
                foreach (ListViewItem item in listViewLocales.Items)
                {
                    item.Checked = checkBoxSelect.Checked;
                    // Needed here because ItemChecked is unhooked, so nothing else turns
                    // unlicensed items back off.
                    ApplyItemCheck(item);
                }
            }

            listViewLocales.ItemChecked += new ItemCheckedEventHandler(listViewLocales_ItemChecked);
        }

        private void listViewLocales_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // stops unlicensed locales from getting checked
            if (e.Index >= listViewLocales.Items.Count)
            {
                return;
            }

            ListViewItem item = listViewLocales.Items[e.Index];
            if (item == null)
                return;

            LocalePair l = (LocalePair)item.Tag;
            if (l == null)
                return;

            if (!l.GetIsLicensed())
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Gives the item the check state that listViewLocales_ItemCheck makes of its own. Mono's ListView
        /// raises ItemCheck but then sets the item as asked without reading the event's NewValue back, so
        /// the guard is applied again once the item is set (on Windows the item already has that state).
        /// </summary>
        private void ApplyItemCheck(ListViewItem item)
        {
            // An unlicensed item just checked enters as Checked, the guard turns NewValue to
            // Unchecked, and the item is set back to false; a licensed item's state is written
            // back unchanged.
            ItemCheckEventArgs check = new ItemCheckEventArgs(item.Index, item.Checked ? CheckState.Checked : CheckState.Unchecked, CheckState.Unchecked);
            listViewLocales_ItemCheck(listViewLocales, check);
            item.Checked = check.NewValue == CheckState.Checked;
        }

        private void listViewLocales_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // When ApplyItemCheck changes the state this handler runs again; the second pass finds
            // the item unchecked and stops. Because unlicensed items cannot stay checked, any
            // unlicensed locale keeps the checked count below Items.Count.
            ApplyItemCheck(e.Item);
            if (listViewLocales.CheckedItems.Count == listViewLocales.Items.Count)
            {
                // Setting Checked raises OnCheckChangedSelectAll, which sets every item checked,
                // and all already are.
                checkBoxSelect.Checked = true;
                checkBoxSelect.CheckState = CheckState.Checked;
                return;
            }

            if (listViewLocales.CheckedItems.Count > 0 &&
                listViewLocales.CheckedItems.Count != listViewLocales.Items.Count)
            {
                // handling for checkbox in indeterminate state
                checkBoxSelect.CheckState = CheckState.Indeterminate;
                return;
            }

            // Clearing the box likewise unchecks every item through OnCheckChangedSelectAll, and
            // none is checked at this point.
            checkBoxSelect.Checked = false; 
            checkBoxSelect.CheckState = CheckState.Unchecked;
            return;
        }

    }
}
