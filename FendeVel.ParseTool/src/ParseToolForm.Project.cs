namespace FendeVel.ParseTool {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;
  using FendeVel.Controls.Forms;
  using FendeVel.Platform;
  using FendeVel.ParseTool.Properties;
  using Unity.DotNetCurVer;
  using Res = FendeVel.ParseTool.Properties.Resources;  // alias to our Resources class using the .NET defined Resources.resx

  public partial class ParseToolForm : System.Windows.Forms.Form {
    // accessor methods for but not limited to private controls or data members that will be used by main.vb
    // ParseToolTab control and the Parse Definition menu items that are used for enabling/disabling various controls
    public TabControl ParseToolTab { get { return this.parseToolTab; } }
    public ToolStripMenuItem GrammarAddCategoryMenuItem { get { return this.grammarAddCategoryMenuItem; } }
    public ToolStripMenuItem GrammarChangeCatAbbrevMenuItem { get { return this.grammarChangeCatAbbrevMenuItem; } }
    public ToolStripMenuItem GrammarAddRuleMenuItem { get { return this.grammarAddRuleMenuItem; } }
    public ToolStripMenuItem GrammarDeleteSelItemMenuItem { get { return this.grammarDeleteSelItemMenuItem; } }
    public ToolStripMenuItem SearchFindMenuItem { get { return this.searchFindMenuItem; } }
    public ToolStripMenuItem SearchFindNextMenuItem { get { return this.searchFindNextMenuItem; } }
    public ToolStripMenuItem VocabFilterListMenuItem { get { return this.vocabFilterListMenuItem; } }
    public ToolStripMenuItem VocabAddWordMenuItem { get { return this.vocabAddWordMenuItem; } }
    public ToolStripMenuItem VocabDeleteWordMenuItem { get { return this.vocabDeleteWordMenuItem; } }
    public ToolStripMenuItem VocabRenameWordMenuItem { get { return this.vocabRenameWordMenuItem; } }
    public ToolStripMenuItem RegexlibAddExpressionMenuItem { get { return this.regexlibAddExpressionMenuItem; } }
    public ToolStripMenuItem RegexlibEditExpressionMenuItem { get { return this.regexlibEditExpressionMenuItem; } }
    public ToolStripMenuItem RegexlibDeleteExpressionMenuItem { get { return this.regexlibDeleteExpressionMenuItem; } }
    public ToolStripStatusLabel LocaleStatusLabel { get { return this.localeStatusLabel; } } 
    public static string EncryptExtension { get { return encryptExtension; } }
    public static string EncryptExtensionVocab { get { return encryptExtensionVocab; } }
    /// <summary>
    /// Form_Load
    /// </summary>
    private void ParseToolForm_Load(object sender, EventArgs e) {
      // display wait cursor and wait for the form to be rendered before proceeding
      this.Cursor = Cursors.WaitCursor;
      // Lets the form paint before the slower setup below runs, so the wait cursor appears over a
      // drawn window.
      Application.DoEvents();
      // move categor list into appropriate position on the form (for some reason it cannot be set in the designer)
      priorityLabel.Top = nameLabel.Top;
      priorityDropList.Top = nameText.Top;
      int yDiff = ruleCatList.Top;
      // The list is moved to sit just below the name text box. yDiff records how far it moved so
      // the buttons beside it can shift by the same amount.
      ruleCatList.Top = nameText.Top + (typeLabel.Top - nameText.Top) + 5;
      yDiff = yDiff - ruleCatList.Top;
      // Every category button shifts by the same yDiff, which keeps its position relative to the
      // list. For example, a list moved from 200 to 150 gives yDiff 50, and each button moves up
      // 50.
      addCategory.Top = addCategory.Top - yDiff;
      editCategory.Top = editCategory.Top - yDiff;
      delCategory.Top = delCategory.Top - yDiff;
      moveCategoryUp.Top = moveCategoryUp.Top - yDiff;
      moveCategoryDown.Top = moveCategoryDown.Top - yDiff;
      // hide some unused controls because the designer won't let us simply delete them
      NameLabel.Visible = false;
      NameText.Visible = false;
      TypeLabel.Visible = false;
      TypeOpt1.Visible = false;
      TypeOpt2.Visible = false;

      // set the button images because the designer won't let us do it
      {
        moveCategoryUp.ImageIndex = (int)FlagIcons.Flag.up;
        moveCategoryDown.ImageIndex = (int)FlagIcons.Flag.down;

        addChopFlag.ImageIndex = (int)FlagIcons.Flag.add_green;
        deleteChopFlag.ImageIndex = (int)FlagIcons.Flag.del_red;
        addChopRule.ImageIndex = (int)FlagIcons.Flag.add_green;
        editChopRule.ImageIndex = (int)FlagIcons.Flag.upd_black;
        deleteChopRule.ImageIndex = (int)FlagIcons.Flag.del_red;
        moveChopRuleUp.ImageIndex = (int)FlagIcons.Flag.up;
        moveChopRuleDown.ImageIndex = (int)FlagIcons.Flag.down;
      }
      // These images are added in a fixed order, so their positions in grammarImages become the
      // image indexes. Adding, removing or reordering one changes which icon every grammar node
      // shows.
      grammarImages.Images.Add(Res.grammar);
      grammarImages.Images.Add(Res.basic);
      grammarImages.Images.Add(Res.derived);
      grammarImages.Images.Add(Res.rule_vhigh);
      grammarImages.Images.Add(Res.rule_high);
      grammarImages.Images.Add(Res.rule_med);
      grammarImages.Images.Add(Res.rule_low);
      grammarImages.Images.Add(Res.rule_vlow);
      grammarImages.Images.Add(Res.rule_none);
      // use the configured data font for these controls
      Font dataFont = DFRegistryAccess.GetDataFont();
      wordText.Font = dataFont;
      wordList.Font = dataFont;
      wordCatList.Font = dataFont;
      // initialize the menu items and toolbar buttons to show that no project is loaded (they are enabled in open_Click and new_Click)
      saveProjectMenuItem.Enabled = false;
      saveProjectAsMenuItem.Enabled = false;
      saveProjectToolStripButton.Enabled = false;
      refreshParseResultsMenuItem.Enabled = false;
      refreshParseToolStripButton.Enabled = false;
      // This runs after the save and refresh items are disabled, so the menu and toolbar state
      // starts from the "no project loaded" state.
      SetMenuAndToolBarState();
      // create and initialize an instance of the architect engine
      archEngine = new ArchitectEngine();
      string ProfErrMsg;
      archEngine.Initialize(out ProfErrMsg);
      this.Cursor = Cursors.Default;
      // setup a timer so that the OpenQKBForm can show up after the main window is displayed
      Timer startupTimer = new Timer();
      startupTimer.Interval = 100;
      startupTimer.Tick += new EventHandler(OnStartupTimer);
      startupTimer.Enabled = true;
    }

    // get the description of the QKB at the specified path
    public string GetQKBDescription(string qkbPath) {
      string qkbNames = DFCurVer.ReadUserConfigSetting(SECTION_QKB, KEY_QKBLIST);
      if (qkbNames.Length > 0) {
        string[] qkbs = qkbNames.Split(';');
        foreach (string qkb in qkbs) {
          string qkbData = DFCurVer.ReadUserConfigSetting(SECTION_QKB, qkb);
          if (qkbData.Length > 0) {
            string[] qkbVals = qkbData.Split(';');
            string qkbDesc = qkbVals[0].Trim();
            string qkbPathValue = qkbVals[1].Trim();
            if (qkbPathValue.Equals(qkbPath, StringComparison.CurrentCultureIgnoreCase)) {
              return qkbDesc;
            }
          }
        }
      }
      qkbNames = DFCurVer.ReadSystemConfigSetting(SECTION_QKB, KEY_QKBLIST);
      if (qkbNames.Length > 0) {
        string[] qkbs = qkbNames.Split(';');
        foreach (string qkb in qkbs) {
          string qkbData = DFCurVer.ReadSystemConfigSetting(SECTION_QKB, qkb);
          if (qkbData.Length > 0) {
            string[] qkbVals = qkbData.Split(';');
            string qkbDesc = qkbVals[0].Trim();
            string qkbPathValue = qkbVals[1].Trim();
            if (qkbPathValue.Equals(qkbPath, StringComparison.CurrentCultureIgnoreCase)) {
              return qkbDesc;
            }
          }
        }
      }
      return ("");
    }

    // execute code that can only be done after the main window is displayed
    private void OnStartupTimer(object sender, EventArgs e) {
      // stop the timer and disable the Unicode blocks menu item from being clicked
      ((Timer)sender).Enabled = false;
      unicodeBlocks.Enabled = false;
      // use the item tag for the category context menu to hold the levels to which the sub-menus have been created
      assignCatMenuItem.DropDownItems[0].Tag = 0;
      createDerivedMenuItem.DropDownItems[0].Tag = 0;
      assignElementCatMenuItem.DropDownItems[0].Tag = 0;
      // look in the ini file for the default QKB and locale
      string defaultQkb = DFRegistryAccess.ReadIniFile("Environment","QKBPath");
      string defaultLocale = DFRegistryAccess.ReadIniFile("Parse Builder","DefaultLocale");
      this.Cursor = Cursors.WaitCursor;
      string errMsg;
      // look for optional QKB and locale command line params
      string[] cmdLineParms = Environment.GetCommandLineArgs();
      bool showLoadMsg = true;
      // Command-line arguments take over only when both -Q and -LOCALE are supplied. If either one
      // is missing, the dialog opens with the ini-file defaults.
      if (cmdLineParms.Length >= 2) {
        int j = 1; // assume main app is first parm in command line
        string tmpQkbPath = "";
        string tmpLocale = "";
        // The loop stops one argument before the end so that j+1 is always a valid index. Because
        // of this, a flag given as the very last argument, with no value after it, is ignored.
        while (j < (cmdLineParms.Length - 1)) {
          if (cmdLineParms[j].Equals("-Q", StringComparison.CurrentCultureIgnoreCase)) { 
            tmpQkbPath = cmdLineParms[j+1].ToUpper(); j++; 
          }
          if (cmdLineParms[j].Equals("-LOCALE", StringComparison.CurrentCultureIgnoreCase)) { 
            tmpLocale = cmdLineParms[j+1].ToUpper(); j++; 
          }
          // After a flag, j has already stepped onto its value, so this increment moves past that
          // value to the next argument.
          j++;
        }
        if (tmpQkbPath.Length > 0 && tmpLocale.Length > 0) {
          defaultQkb = tmpQkbPath;
          defaultLocale = tmpLocale;
          // we have what we need, so don't need to show the dialog
          showLoadMsg = false; 
        }
      }
      if (showLoadMsg) {
        new FlagIcons();
        OpenQKBForm dlgLoadQKB = new OpenQKBForm(Res.AppTitle, Res.main_app, defaultQkb, defaultLocale, true);
        // If the dialog is cancelled, no project controller is created and the new and open
        // commands stay disabled.
        if (DialogResult.OK != dlgLoadQKB.ShowDialog(this)) {
          this.Cursor = Cursors.Default;
          return;
        }
        // set qkb and locale using the defaults from the dialog
        defaultQkb = dlgLoadQKB.OpenPath;  
        defaultLocale = dlgLoadQKB.OpenLocales;
      }
      // attempt to load the selected QKB
      bool success = blueFusionHelper.Init(defaultQkb, out errMsg);
      // A failed QKB load is reported, but startup still continues with the locale load.
      if (!success) {
        MessageBox.Show(errMsg, Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      qkbPath = defaultQkb;
      string qkbDesc = GetQKBDescription(qkbPath);
      localeStatusLabel.Text = "QKB: " + qkbDesc;
      // load the locale; this will return true if successful; otherwise there will be an error
      // message containing the locale name for those locales that couldn't be loaded.
      if (String.IsNullOrEmpty(defaultLocale)) {
        defaultLocale = "ENUSA";
      }
	    bool loadingDefaultLocale = true;
      LocaleLoadResults localeLoaded = blueFusionHelper.LoadLocale(defaultLocale, true, true, loadingDefaultLocale, out errMsg);
      if (localeLoaded == LocaleLoadResults.Success) {
        localeStatusLabel.Text += "    Locale: " + blueFusionHelper.GetCurrentLocaleDescription();
      }
      else {
        localeStatusLabel.Text += "    Locale: None";
        MessageBox.Show(errMsg, Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      // For the default locale, a partial failure where at least one locale did not load still
      // enables new and open.
      if (localeLoaded == LocaleLoadResults.Success || (loadingDefaultLocale && localeLoaded == LocaleLoadResults.FailureAtLeastOneLocale)) {
        newProjectMenuItem.Enabled = newProjectToolStripButton.Enabled = true;
        openProjectMenuItem.Enabled = openProjectToolStripButton.Enabled = true;
      }
      // cache the current locale and its ancestors (to be used in parse engine)
      blueFusionHelper.GetCurrLocaleAndAncestors(currLocales);
      // initialize the number of possible values for priorities as well as their descriptive names
      priorityDropList.Items.Add(new PriorityInfo(CategoryLikelihood.VeryLow, blueFusionHelper.GetVocabularyLikelihood((int)CategoryLikelihood.VeryLow)));
      priorityDropList.Items.Add(new PriorityInfo(CategoryLikelihood.Low, blueFusionHelper.GetVocabularyLikelihood((int)CategoryLikelihood.Low)));
      priorityDropList.Items.Add(new PriorityInfo(CategoryLikelihood.Medium, blueFusionHelper.GetVocabularyLikelihood((int)CategoryLikelihood.Medium)));
      priorityDropList.Items.Add(new PriorityInfo(CategoryLikelihood.High, blueFusionHelper.GetVocabularyLikelihood((int)CategoryLikelihood.High)));
      priorityDropList.Items.Add(new PriorityInfo(CategoryLikelihood.VeryHigh, blueFusionHelper.GetVocabularyLikelihood((int)CategoryLikelihood.VeryHigh)));
      // The project controller must exist before ProcessCommandLine runs, because that step
      // depends on a completed startup.
      ProjectInit();
      // This must go after ProjInit, since a full startup must be guaranteed before it runs.
      ProcessCommandLine();
      this.Cursor = Cursors.Default;
    }
    
    /// <summary>
    /// Creates the single project controller and connects the form to every editor's change events.
    /// It is called only once, because a second call would create a new controller and register the
    /// handlers again.
    /// </summary>
    private void ProjectInit() {
      // create a project controller object
		  parseProj = new ParseProject();
		  // perform one-time initialization
      parseProj.MainForm = this;
      parseProj.BlueFusion = blueFusionHelper;
		  parseProj.Initialize();
		  // register event handlers for project changes
		  parseProj.ChopTable.DataChanged += new System.EventHandler(this.Editor_DataChanged);
		  parseProj.ChopTable.ChopChanged += new System.EventHandler(this.ChopTable_ChopChanged);
		  parseProj.Regexlib.DataChanged += new System.EventHandler(this.Editor_DataChanged);
		  parseProj.Regexlib.RegexChanged += new System.EventHandler(this.Regexlib_RegexChanged);
		  parseProj.Grammar.DataChanged += new System.EventHandler(this.Editor_DataChanged);
		  parseProj.Grammar.DerivedCategoryChanged += new GrammarEventHandler(this.Grammar_DerivedCategoryChanged);
		  parseProj.Grammar.RuleChanged += new GrammarEventHandler(this.Grammar_RuleChanged);
		  parseProj.Vocabulary.DataChanged += new System.EventHandler(this.Editor_DataChanged);
		  parseProj.Vocabulary.WordDeleted += new VocabEventHandler(this.Vocabulary_WordDeleted);
		  parseProj.Vocabulary.WordAdded += new VocabEventHandler(this.Vocabulary_WordAdded);
		  parseProj.Vocabulary.WordCategoryChanged += new VocabEventHandler(this.Vocabulary_WordCategoryChanged);
      parseProj.Vocabulary.FilterChanged += new EventHandler(this.Vocabulary_FilterChanged);
    }

    /// <summary>
    /// Form_Closing
    /// </summary>
    private void ParseToolForm_FormClosing(object sender, FormClosingEventArgs e){
      // Only a close started by the user asks to save changes. Closes for other reasons, such as a
      // Windows shutdown, are never cancelled here.
      if (e.CloseReason == CloseReason.UserClosing && parseProj != null && !parseProj.CloseProject(true)) {
        e.Cancel = true; // user chose to cancel
        return;
      }
    }

    private void newProject_Click(Object sender, EventArgs e){
      // only allow new or open project if the QKB has been open and a locale loaded
      if (parseProj == null) {
        MessageBox.Show("A locale must be loaded before a new project can be created", Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      // start up the wizard to create a new project
      WizardMainForm wizard = new WizardMainForm();
      WizardStartPage startPage = new WizardStartPage();
      WizardInputTypePage inTypePage = new WizardInputTypePage();
      WizardInputFieldPage inFieldPage = new WizardInputFieldPage();
      WizardInfo wizardInfoData = new WizardInfo();
      ProfileViewer profView = new ProfileViewer();
      wizard.HelpFileID = "dfU_Cstm_PDQE_13000.html";
      wizardInfoData.ProfView = profView;
      // set pointers to object that wizard pages will need to share
      startPage.BlueFusion = blueFusionHelper;
      inTypePage.WizardInfo = wizardInfoData;
      inFieldPage.WizardInfo = wizardInfoData;
      inFieldPage.ArchEngine = archEngine;
      // add wizard pages
      wizard.WizardTitle = "New Parse Definition";
      wizard.PropertyPages.Add(startPage);
      wizard.PropertyPages.Add(inTypePage);
      AddDataSourcePages(wizard, wizardInfoData);
      wizard.PropertyPages.Add(inFieldPage);
      // show wizard
      if(wizard.ShowDialog() != DialogResult.OK){
        profView.Close(); return; // user chose to cancel
      }
      this.Cursor = Cursors.WaitCursor;
      // close the existing project before starting a new one
      if(!parseProj.CloseProject(true)){
        this.Cursor = Cursors.Default; return; // cancel only if user selects "Cancel" when asked to save changes
      }
      this.Cursor = Cursors.Default;
      // reset the toolbar, grid, and dialog box
      saveProjectMenuItem.Enabled = false;
      saveProjectAsMenuItem.Enabled = false;
      saveProjectToolStripButton.Enabled = false;
      refreshParseResultsMenuItem.Enabled = false;
      refreshParseToolStripButton.Enabled = false;
      setLocaleMenuItem.Enabled = true;
      // The virtual list size is set to zero before the backing list is cleared, so the list view
      // never asks for rows that no longer exist.
      dataCatListView.VirtualListSize = 0;
      dataCatList.Clear();
      dataFilterConditions.Clear();
      elementListView.VirtualListSize = 0;
      elementList.Clear();
      elementFilterConditions.Clear();
      DrawCategoryGrid();
      findStringDC = "";
      findStringEA = "";
      mainDerivedCat = "";
      UpdateStatusBar();
      // reset QKB and locale status labels
      string qkbDesc = GetQKBDescription(qkbPath);
      localeStatusLabel.Text = "QKB: " + qkbDesc;
      string localeDesc = blueFusionHelper.GetCurrentLocaleDescription();
      if (localeDesc.Length == 0) {
        localeDesc = "None";
      }
      localeStatusLabel.Text += "    Locale: " + localeDesc;
      this.Refresh();
      this.Cursor = Cursors.WaitCursor;
      // create project data
      if (!parseProj.NewProject()) { // returns false for internal errors
        profView.Close();  this.Cursor = Cursors.Default; return;
      }
      // add the new derived category to the grammar and vocabulary; the vocabulary
      // needs to keep its own list of abbreviations separate from our CAT_RootName classes
      parseProj.Grammar.AddCategory(startPage.CategoryAbbrev, startPage.CategoryName, true);
      parseProj.Vocabulary.AddCategory(startPage.CategoryAbbrev, startPage.CategoryName);
      mainDerivedCat = startPage.CategoryAbbrev;
      // use derived cat with all tokens as the one we're going to build
      parseProj.SoughtCategory = mainDerivedCat;
      // create frequency distribution for project input
      string ErrorMsg1;
      List<FreqInfo> freqDist = new List<FreqInfo>();
      if (GetFrequencyDistribution(wizard, wizardInfoData, freqDist, out ErrorMsg1) == false) {
        this.Cursor = Cursors.Default;
        MessageBox.Show("Error occurred while creating frequency distribution:\n\n" + ErrorMsg1, Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        // If building the frequency distribution fails, the new project is closed without asking
        // to save, so no partly built project is left open.
        parseProj.CloseProject(false);
        profView.Close();
        return;
      }
      profView.Close();
      // add unduplicated, non-emptystrings to project's list of data
      foreach (FreqInfo item in freqDist) {
			  string val = item.value.Trim();
        // Values that are empty after trimming are skipped, so they never become data rows.
        if (val.Length != 0) {
				  // create a new data item
				  DataInfo dataInfo = new DataInfo();
                  dataInfo.OrigData = val;
                  dataInfo.FreqCount = item.count;
                  InitializeItemWords(dataInfo);
                  // classify numeric words
                  int dataCatCount = 0;
                  // A new project has no vocabulary yet, so the only words categorized at this
                  // point are numbers.
                  for (int j = 0; j < dataInfo.Words.Count; ++j) {
                      if (parseProj.ChopTable.StringIsChopperNumber(dataInfo.Words[j].Word)) {
                          CategoryInfo category = new CategoryInfo();
                          category.Abbrev = "NUM";
                          dataInfo.Words[j].Category = category;
                          ++dataCatCount;
                      }
                  }
                  if (dataCatCount > 0) {
                      dataInfo.CatCount = dataCatCount;
                      // The percentage is truncated, not rounded. For example, 2 categorized words
                      // out of 3 gives 66.
                      dataInfo.PctComplete = (int)(((double)dataCatCount / (double)dataInfo.Words.Count) * 100.0);
                  }
                  dataCatList.Add(dataInfo);
        }
		  }
      dataSortCol = 0;
      dataSortDir = 0;
      SortDataCatList(false);
      // since this is a virtual-mode listview, we have to tell it how many rows it's got
      dataCatListView.VirtualListSize = dataCatList.Count;
      // build and sort a list containing all unduplicated, non-emptystrings from project's list of data
      elementSortCol = 1;
      elementSortDir = 1;
      FillElementAnalysisList();
      // get any word classification we can get from the ChopTable
      foreach (WordFreqInfo item in elementList) {
        // Element rows also start with only numbers categorized, to match the data rows.
        if (parseProj.ChopTable.StringIsChopperNumber(item.Word)) {
          item.Category = "NUM";
        }
      }
      this.Cursor = Cursors.Default;
      unicodeBlocks.Enabled = true;
      SetMenuAndToolBarState();
      UpdateStatusBar();
      SetDataChanged();
      saveProjectAsMenuItem.Enabled = true;
      refreshParseResultsMenuItem.Enabled = true;
      refreshParseToolStripButton.Enabled = true;
    }

    /// <summary>
    /// This follows the same steps as creating a new project, except that it loads a saved
    /// definition and takes vocabulary categories into account.
    /// </summary>
    private void openProjectMenuItem_Click(Object eventSender, EventArgs eventArgs){
      // open the wizard to either select or create a project
      WizardMainForm wizard = new WizardMainForm();
      WizardParseDefnPage parseDefnPage = new WizardParseDefnPage();
      WizardInputTypePage inTypePage = new WizardInputTypePage();
      WizardInputFieldPage inFieldPage = new WizardInputFieldPage();
      WizardInfo wizardInfoData = new WizardInfo();
      ProfileViewer profView = new ProfileViewer();
      wizard.HelpFileID = "dfU_Cstm_PDQE_13000.html";
      wizardInfoData.ProfView = profView;
      // set pointers to object that wizard pages will need to share
      parseDefnPage.BlueFusion = blueFusionHelper;
      inTypePage.WizardInfo = wizardInfoData;
      inFieldPage.WizardInfo = wizardInfoData;
      inFieldPage.ArchEngine = archEngine;
      // add wizard pages
      wizard.WizardTitle = "Open Parse Definition";
      wizard.PropertyPages.Add(parseDefnPage);
      wizard.PropertyPages.Add(inTypePage);
      AddDataSourcePages(wizard, wizardInfoData);
      wizard.PropertyPages.Add(inFieldPage);
      // show wizard
      if(wizard.ShowDialog() != DialogResult.OK){
        profView.Close(); return; // user chose to cancel
      }
      this.Cursor = Cursors.WaitCursor;
      // close the existing project
      if(!parseProj.CloseProject(true)){
        this.Cursor = Cursors.Default; return; // cancel only if user selects "Cancel" when asked to save changes
      }
      this.Cursor = Cursors.Default;
      // reset the grid and dialog box
      saveProjectAsMenuItem.Enabled = false;
      refreshParseResultsMenuItem.Enabled = false;
      refreshParseToolStripButton.Enabled = false;
      parseToolTab.SelectedIndex = 0; // revert to first tab
      dataCatListView.VirtualListSize = 0;
      dataCatList.Clear();
      dataFilterConditions.Clear();
      elementListView.VirtualListSize = 0;
      elementList.Clear();
      elementFilterConditions.Clear();
      DrawCategoryGrid();
      findStringDC = "";
      findStringEA = "";
      mainDerivedCat = "";
      UpdateStatusBar();
      // reset QKB and locale status labels
      string qkbDesc = GetQKBDescription(qkbPath);
      localeStatusLabel.Text = "QKB: " + qkbDesc;
      string localeDesc = blueFusionHelper.GetCurrentLocaleDescription();
      if (localeDesc.Length == 0) {
        localeDesc = "None";
      }
      localeStatusLabel.Text += "    Locale: " + localeDesc;
      this.Refresh();
      this.Cursor = Cursors.WaitCursor;
      // open existing project
      if (!parseProj.OpenProject(parseDefnPage.ParseDefinitionName, parseDefnPage.ParseDefinitionIndex, parseDefnPage.ParseDefinitionDTIndex, parseDefnPage.ParseDefinitionLocale)){
        profView.Close(); this.Cursor = Cursors.Default; 
        saveProjectMenuItem.Enabled = false;
        saveProjectToolStripButton.Enabled = false;
        return; 
      }
      // reset save after getting the messages from opening, in case there were any updates
      saveProjectMenuItem.Enabled = false;
      saveProjectToolStripButton.Enabled = false;
      // get main derived category
      mainDerivedCat = parseProj.SoughtCategory;
      // create frequency distribution for project input
      string ErrorMsg1;
      List<FreqInfo> freqDist = new List<FreqInfo>();
      this.Cursor = Cursors.WaitCursor;
      if (GetFrequencyDistribution(wizard, wizardInfoData, freqDist, out ErrorMsg1) == false) {
        this.Cursor = Cursors.Default;
        MessageBox.Show("Error occurred while creating frequency distribution:\n\n" + ErrorMsg1, Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        parseProj.CloseProject(false);
        profView.Close();
        return;
      }
      profView.Close();
      // add unduplicated, non-emptystrings to project's list of data
      foreach (FreqInfo item in freqDist) {
			  string val = item.value.Trim();
        if (val.Length != 0) {
				  // create a new data item
				  DataInfo dataInfo = new DataInfo();
          dataInfo.OrigData = val;
                  dataInfo.FreqCount = item.count;
                  ParseItemWords(dataInfo, true);
                  // find words categories from vocab and numbers to start with
                  int dataCatCount = dataInfo.CatCount;
                  // If every word already has a category, this pass is skipped and CatCount and
                  // PctComplete keep their parsed values.
                  if (dataCatCount < dataInfo.Words.Count) {
                      for (int j = 0; j < dataInfo.Words.Count; ++j) {
                          if (dataInfo.Words[j].Category == null) {
                              string wordCat = parseProj.Vocabulary.GetWordCategory(dataInfo.Words[j].Word);
                              if (wordCat.Length > 0) {
                                  CategoryInfo category = new CategoryInfo();
                                  category.Abbrev = wordCat;
                                  dataInfo.Words[j].Category = category;
                                  ++dataCatCount;
                              } else if (parseProj.ChopTable.StringIsChopperNumber(dataInfo.Words[j].Word)) {
                                  CategoryInfo category = new CategoryInfo();
                                  category.Abbrev = "NUM";
                                  dataInfo.Words[j].Category = category;
                                  ++dataCatCount;
                              }
                          }
                      }
                      if (dataCatCount > 0) {
                          dataInfo.CatCount = dataCatCount;
                          dataInfo.PctComplete = (int)(((double)dataCatCount / (double)dataInfo.Words.Count) * 100.0);
                      }
                  }
                  dataCatList.Add(dataInfo);
        }
		  }
      dataSortCol = 0;
      dataSortDir = 0;
      SortDataCatList(false);
      // since this is a virtual-mode listview, we have to tell it how many rows it's got
      dataCatListView.VirtualListSize = dataCatList.Count;
      // build and sort a list containing all unduplicated, non-emptystrings from project's list of data
      elementSortCol = 1;
      elementSortDir = 1;
      FillElementAnalysisList();
      // find the word cats for each word
      foreach (WordFreqInfo item in elementList) {
        StringBuilder sb = new StringBuilder();
        // All vocabulary categories for the word are listed, separated by commas, for example
        // "NOUN, VERB". NUM is used only when the vocabulary has none.
        foreach (string wordCat in parseProj.Vocabulary.GetAllWordCategories(item.Word)) {
          if (sb.Length > 0) {
            sb.Append(", ");
          }
          sb.Append(wordCat);
        }
        item.Category = sb.ToString();
        if (item.Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(item.Word)) {
          item.Category = "NUM";
        }
      }
      this.Cursor = Cursors.Default;
      unicodeBlocks.Enabled = true;
      SetMenuAndToolBarState();
      UpdateStatusBar();
      // reset QKB and locale status labels
      localeStatusLabel.Text = "QKB: " + qkbDesc;
      localeStatusLabel.Text += "    Locale: " + blueFusionHelper.GetCurrentLocaleDescription();
      saveProjectAsMenuItem.Enabled = true;
      refreshParseResultsMenuItem.Enabled = true;
      refreshParseToolStripButton.Enabled = true;
      // Once a project is open, the locale can no longer be changed.
      setLocaleMenuItem.Enabled = false;
    }

    private void setLocaleButton_Click(Object eventSender, EventArgs eventArgs){
      string defaultQkb = DFRegistryAccess.ReadIniFile("Environment","QKBPath");
      string defaultLocale = DFRegistryAccess.ReadIniFile("Parse Builder","DefaultLocale");
      new FlagIcons();
      string errMsg;
      OpenQKBForm dlgLoadQKB = new OpenQKBForm(Res.AppTitle, Res.main_app, defaultQkb, defaultLocale, true);
      if (DialogResult.OK != dlgLoadQKB.ShowDialog(this)) {
        return;
      }
      // Lets the closed dialog repaint before the wait cursor is shown and the slower work starts.
      System.Windows.Forms.Application.DoEvents(); // required due to repaint display challenges
      this.Cursor = Cursors.WaitCursor;
      // close the original qkb before opening a new
      blueFusionHelper.Close();
      bool success = blueFusionHelper.Init(dlgLoadQKB.OpenPath, out errMsg);
      if (!success) {
        localeStatusLabel.Text = "QKB: None    Locale: None";
        this.Cursor = Cursors.Default;
        MessageBox.Show(errMsg, Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      string qkbDesc = GetQKBDescription(dlgLoadQKB.OpenPath);
      localeStatusLabel.Text = "QKB: " + qkbDesc;
      // load the locale; this will return true if successful; otherwise there will be an error
      // message containing the locale name for those locales that couldn't be loaded.
      bool loadingDefaultLocale = false;
      LocaleLoadResults localeLoaded = blueFusionHelper.LoadLocale(dlgLoadQKB.OpenLocales, true, true, loadingDefaultLocale, out errMsg);  
      if (localeLoaded == LocaleLoadResults.Success) {
        localeStatusLabel.Text += "    Locale: " + blueFusionHelper.GetCurrentLocaleDescription();
      }
      else {
        localeStatusLabel.Text += "    Locale: None";
        this.Cursor = Cursors.Default;
        MessageBox.Show(errMsg, Res.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      if (localeLoaded == LocaleLoadResults.Success || (loadingDefaultLocale && localeLoaded == LocaleLoadResults.FailureAtLeastOneLocale)) {
        newProjectMenuItem.Enabled = newProjectToolStripButton.Enabled = true;
        openProjectMenuItem.Enabled = openProjectToolStripButton.Enabled = true;
      }
      // init or update project any time the qkb is changed
      if (parseProj == null) {
        ProjectInit();
      }
      else {
        parseProj.ChopTable.ReloadClassifications();
      }
      this.Cursor = Cursors.Default;
    }

    private void exitMenuItem_Click(System.Object eventSender, System.EventArgs eventArgs){
      Close();
    }

    private void refreshParse_Click(Object sender, EventArgs e) {
      // save project
      if (saveProjectMenuItem.Enabled) {
        if (MessageBox.Show("The Parse Definition must be saved before parsing\nthe data. Do you want to save it now?", Res.AppTitle, 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
          return;
        }
        this.Cursor = Cursors.WaitCursor;
        this.Refresh();
        if (parseProj.Save()) {
          saveProjectMenuItem.Enabled = false;
          saveProjectToolStripButton.Enabled = false;
          setLocaleMenuItem.Enabled = false;
        } else {
          this.Cursor = Cursors.Default; return;
        }
        this.Cursor = Cursors.Default;
      }
      // process data against changed project
      this.Refresh();
      this.Cursor = Cursors.WaitCursor;
      // Every row is parsed again against the saved definition. Words left without a category
      // after parsing get one from the vocabulary first and then from the number check.
      for (int i = 0; i < dataCatList.Count; i++) {
        DataInfo dataInfo = dataCatList[i];
        ParseItemWords(dataInfo, false);
        // find words categories from vocab
        int dataCatCount = dataInfo.CatCount;
        if (dataCatCount < dataInfo.Words.Count) {
          for (int j = 0; j < dataInfo.Words.Count; ++j) {
            if (dataInfo.Words[j].Category == null) {
              string wordCat = parseProj.Vocabulary.GetWordCategory(dataInfo.Words[j].Word);
              if (wordCat.Length > 0) {
                CategoryInfo category = new CategoryInfo();
                category.Abbrev = wordCat;
                dataInfo.Words[j].Category = category;
                ++dataCatCount;
              }
              else if (parseProj.ChopTable.StringIsChopperNumber(dataInfo.Words[j].Word)) {
                CategoryInfo category = new CategoryInfo();
                category.Abbrev = "NUM";
                dataInfo.Words[j].Category = category;
                ++dataCatCount;
              }
            }
          }
          if (dataCatCount > 0) {
            dataInfo.CatCount = dataCatCount;
            dataInfo.PctComplete = (int)(((double)dataCatCount / (double)dataInfo.Words.Count) * 100.0);
          }
        }
      }
      // The filter is applied again because the category counts it may depend on have just
      // changed.
      ApplyDataFilter();
      DrawCategoryGrid();
      UpdateStatusBar();
      this.Cursor = Cursors.Default;
    }

    private void dataCatListView_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs){
      DrawCategoryGrid();
    }

    // reusable event handler for all project changes
    public void Editor_DataChanged(Object eventSender, System.EventArgs eventArgs){
      SetDataChanged();
    }
  }
}
