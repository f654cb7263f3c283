using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace FendeVel.ParseTool
{
    public partial class ParseToolForm : Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control; the Suspend/BeginInit and Resume/EndInit pairs must stay matched.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::FendeVel.ParseTool.ParseToolForm));
            this.buttonImages = new System.Windows.Forms.ImageList(this.components);
            this.grammarImages = new System.Windows.Forms.ImageList(this.components);
            this.parseToolToolStrip = new System.Windows.Forms.ToolStrip();
            this.newProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshParseToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.growFontToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.shrinkFontToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.parseToolMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.saveProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProjectAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataFilterListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataCancelFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chopEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableChopTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableChopRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsImpSepMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regexlibEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regexlibAddExpressionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regexlibEditExpressionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regexlibDeleteExpressionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grammarEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grammarAddCategoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grammarChangeCatAbbrevMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.grammarAddRuleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grammarDeleteSelItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vocabEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vocabFilterListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.vocabAddWordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vocabDeleteWordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vocabRenameWordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchFindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchFindNextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.searchGoToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshParseResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.setLocaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpTopicsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parseToolStatusStrip = new System.Windows.Forms.StatusStrip();
            this.currentStatusStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.filterIconStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.itemCountStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.localeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.categoryContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.assignCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCategoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.createDerivedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDerivedCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeRuleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.deriveRootCategoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeRootRuleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wordContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adjChopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.assignElementCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unassignElementCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementCatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.wordList = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.delWordCat = new System.Windows.Forms.Button();
            this.editWordCat = new System.Windows.Forms.Button();
            this.addWordCat = new System.Windows.Forms.Button();
            this.wordCatList = new System.Windows.Forms.ListView();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.label7 = new System.Windows.Forms.Label();
            this.wordText = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonChangeVocab = new System.Windows.Forms.Button();
            this.buttonSaveVocab = new System.Windows.Forms.Button();
            this.buttonDownVocab = new System.Windows.Forms.Button();
            this.buttonUpVocab = new System.Windows.Forms.Button();
            this.listViewVocabs = new System.Windows.Forms.ListView();
            this.columnHeaderVocab = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStop = new System.Windows.Forms.ColumnHeader();
            this.buttonDeleteVocab = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonAddVocab = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grammarRulesView = new System.Windows.Forms.TreeView();
            this.propertiesGroup = new System.Windows.Forms.GroupBox();
            this.moveCategoryDown = new System.Windows.Forms.Button();
            this.moveCategoryUp = new System.Windows.Forms.Button();
            this.delCategory = new System.Windows.Forms.Button();
            this.editCategory = new System.Windows.Forms.Button();
            this.addCategory = new System.Windows.Forms.Button();
            this.ruleCatList = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.priorityDropList = new System.Windows.Forms.ComboBox();
            this.priorityLabel = new System.Windows.Forms.Label();
            this.typeOpt2 = new System.Windows.Forms.RadioButton();
            this.typeOpt1 = new System.Windows.Forms.RadioButton();
            this.typeLabel = new System.Windows.Forms.Label();
            this.nameText = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.abbrevText = new System.Windows.Forms.TextBox();
            this.abbrevLabel = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.textBoxGrammar = new System.Windows.Forms.TextBox();
            this.buttonSaveGrammar = new System.Windows.Forms.Button();
            this.buttonChangeGrammar = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonChangeRgx = new System.Windows.Forms.Button();
            this.buttonSaveRgx = new System.Windows.Forms.Button();
            this.buttonDownRgx = new System.Windows.Forms.Button();
            this.buttonUpRgx = new System.Windows.Forms.Button();
            this.buttonDeleteRgx = new System.Windows.Forms.Button();
            this.buttonAddRgx = new System.Windows.Forms.Button();
            this.listViewRegexlibs = new System.Windows.Forms.ListView();
            this.columnHeaderRegexlib = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.regexList = new System.Windows.Forms.ListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chopTab = new System.Windows.Forms.TabControl();
            this.tabPageChopTable = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.chopTableData = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.symbolColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.opColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.valColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hexvalColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unicodeBlocks = new System.Windows.Forms.ComboBox();
            this.tabPageChopRules = new System.Windows.Forms.TabPage();
            this.moveChopRuleUp = new System.Windows.Forms.Button();
            this.moveChopRuleDown = new System.Windows.Forms.Button();
            this.deleteChopRule = new System.Windows.Forms.Button();
            this.editChopRule = new System.Windows.Forms.Button();
            this.addChopRule = new System.Windows.Forms.Button();
            this.chopRulesData = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleRegexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleVocabColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleCategoryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rulePrereqColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleOutputFlagsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleChopModeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deleteChopFlag = new System.Windows.Forms.Button();
            this.addChopFlag = new System.Windows.Forms.Button();
            this.chopFlagsData = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.textBoxChopper = new System.Windows.Forms.TextBox();
            this.buttonSaveChopper = new System.Windows.Forms.Button();
            this.buttonChangeChopper = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.elementListView = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.dataCatListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.categoryGrid = new System.Windows.Forms.DataGridView();
            this.parseToolTab = new System.Windows.Forms.TabControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.parseToolToolStrip.SuspendLayout();
            this.parseToolMenuStrip.SuspendLayout();
            this.parseToolStatusStrip.SuspendLayout();
            this.categoryContextMenu.SuspendLayout();
            this.wordContextMenu.SuspendLayout();
            this.elementContextMenu.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.propertiesGroup.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.chopTab.SuspendLayout();
            this.tabPageChopTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chopTableData)).BeginInit();
            this.tabPageChopRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chopRulesData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chopFlagsData)).BeginInit();
            this.panel6.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryGrid)).BeginInit();
            this.parseToolTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonImages
            // 
            this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
            this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
            //
            // grammarImages
            //
            this.grammarImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.grammarImages.ImageSize = new System.Drawing.Size(16, 16);
            this.grammarImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // parseToolToolStrip
            // 
            this.parseToolToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripButton,
            this.openProjectToolStripButton,
            this.saveProjectToolStripButton,
            this.toolStripSeparator1,
            this.refreshParseToolStripButton,
            this.toolStripSeparator10,
            this.growFontToolStripButton,
            this.shrinkFontToolStripButton});
            this.parseToolToolStrip.Location = new System.Drawing.Point(0, 24);
            this.parseToolToolStrip.Name = "parseToolToolStrip";
            this.parseToolToolStrip.Size = new System.Drawing.Size(990, 25);
            this.parseToolToolStrip.TabIndex = 1;
            this.parseToolToolStrip.Text = "toolStrip1";
            // 
            // newProjectToolStripButton
            // 
            this.newProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newProjectToolStripButton.Image = global::FendeVel.ParseTool.Properties.Resources.newproj;
            this.newProjectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newProjectToolStripButton.Name = "newProjectToolStripButton";
            this.newProjectToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newProjectToolStripButton.Text = "New Parse Definition";
            this.newProjectToolStripButton.ToolTipText = "New Parse Definition";
            this.newProjectToolStripButton.Click += new System.EventHandler(this.newProject_Click);
            this.newProjectToolStripButton.Enabled = false;
            // 
            // openProjectToolStripButton
            // 
            this.openProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openProjectToolStripButton.Image = global::FendeVel.ParseTool.Properties.Resources.openproj;
            this.openProjectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openProjectToolStripButton.Name = "openProjectToolStripButton";
            this.openProjectToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openProjectToolStripButton.Text = "Open Parse Definition";
            this.openProjectToolStripButton.Click += new System.EventHandler(this.openProjectMenuItem_Click);
            this.openProjectToolStripButton.Enabled = false;
            // 
            // saveProjectToolStripButton
            // 
            this.saveProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveProjectToolStripButton.Image = global::FendeVel.ParseTool.Properties.Resources.saveproj;
            this.saveProjectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveProjectToolStripButton.Name = "saveProjectToolStripButton";
            this.saveProjectToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveProjectToolStripButton.Text = "Save Parse Definition";
            this.saveProjectToolStripButton.Click += new System.EventHandler(this.saveProjectMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // refreshParseToolStripButton
            // 
            this.refreshParseToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshParseToolStripButton.Image = global::FendeVel.ParseTool.Properties.Resources.refresh;
            this.refreshParseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshParseToolStripButton.Name = "refreshParseToolStripButton";
            this.refreshParseToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.refreshParseToolStripButton.Text = "Refresh Parse Results";
            this.refreshParseToolStripButton.ToolTipText = "Refresh Parse Results";
            this.refreshParseToolStripButton.Click += new System.EventHandler(this.refreshParse_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // growFontToolStripButton
            // 
            this.growFontToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.growFontToolStripButton.Image = global::FendeVel.ParseTool.Properties.Resources.growfont;
            this.growFontToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.growFontToolStripButton.Name = "growFontToolStripButton";
            this.growFontToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.growFontToolStripButton.Text = "Increase Font Size";
            this.growFontToolStripButton.ToolTipText = "Increase Font Size";
            // 
            // shrinkFontToolStripButton
            // 
            this.shrinkFontToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.shrinkFontToolStripButton.Image = global::FendeVel.ParseTool.Properties.Resources.shrinkfont;
            this.shrinkFontToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.shrinkFontToolStripButton.Name = "shrinkFontToolStripButton";
            this.shrinkFontToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.shrinkFontToolStripButton.Text = "Decrease Font Size";
            this.shrinkFontToolStripButton.ToolTipText = "Decrease Font Size";
            // 
            // parseToolMenuStrip
            // 
            this.parseToolMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.dataEditMenuItem,
            this.chopEditMenuItem,
            this.regexlibEditMenuItem,
            this.grammarEditMenuItem,
            this.vocabEditMenuItem,
            this.searchMenuItem,
            this.optionsMenuItem,
            this.helpMenuItem});
            this.parseToolMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.parseToolMenuStrip.Name = "parseToolMenuStrip";
            this.parseToolMenuStrip.Size = new System.Drawing.Size(990, 24);
            this.parseToolMenuStrip.TabIndex = 2;
            this.parseToolMenuStrip.Text = "menuStrip1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectMenuItem,
            this.openProjectMenuItem,
            this.toolStripSeparator5,
            this.saveProjectMenuItem,
            this.saveProjectAsMenuItem,
            this.fileMenuSep1,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileMenuItem.Text = "&File";
            // 
            // newProjectMenuItem
            // 
            this.newProjectMenuItem.Image = global::FendeVel.ParseTool.Properties.Resources.newproj;
            this.newProjectMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newProjectMenuItem.Name = "newProjectMenuItem";
            this.newProjectMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newProjectMenuItem.Size = new System.Drawing.Size(152, 22);
            this.newProjectMenuItem.Text = "&New...";
            this.newProjectMenuItem.ToolTipText = "Create a new parse definition";
            this.newProjectMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.newProjectMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.newProjectMenuItem.Click += new System.EventHandler(this.newProject_Click);
            this.newProjectMenuItem.Enabled = false;
            // 
            // openProjectMenuItem
            // 
            this.openProjectMenuItem.Image = global::FendeVel.ParseTool.Properties.Resources.openproj;
            this.openProjectMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openProjectMenuItem.Name = "openProjectMenuItem";
            this.openProjectMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openProjectMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openProjectMenuItem.Text = "&Open...";
            this.openProjectMenuItem.ToolTipText = "Open an existing parse definition";
            this.openProjectMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.openProjectMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.openProjectMenuItem.Click += new System.EventHandler(this.openProjectMenuItem_Click);
            this.openProjectMenuItem.Enabled = false;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
            // 
            // saveProjectMenuItem
            // 
            this.saveProjectMenuItem.Image = global::FendeVel.ParseTool.Properties.Resources.saveproj;
            this.saveProjectMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveProjectMenuItem.Name = "saveProjectMenuItem";
            this.saveProjectMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveProjectMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveProjectMenuItem.Text = "&Save";
            this.saveProjectMenuItem.ToolTipText = "Save the current Parse Definition";
            this.saveProjectMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.saveProjectMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.saveProjectMenuItem.Click += new System.EventHandler(this.saveProjectMenuItem_Click);
            // 
            // saveProjectAsMenuItem
            // 
            this.saveProjectAsMenuItem.Name = "saveProjectAsMenuItem";
            this.saveProjectAsMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveProjectAsMenuItem.Text = "Save &As...";
            this.saveProjectAsMenuItem.ToolTipText = "Save the current Parse Definition with a new name";
            this.saveProjectAsMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.saveProjectAsMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.saveProjectAsMenuItem.Click += new System.EventHandler(this.saveProjectAsMenuItem_Click);
            // 
            // fileMenuSep1
            // 
            this.fileMenuSep1.Name = "fileMenuSep1";
            this.fileMenuSep1.Size = new System.Drawing.Size(149, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.ToolTipText = "Quit the application";
            this.exitMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.exitMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // dataEditMenuItem
            // 
            this.dataEditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dataFilterListMenuItem,
            this.dataCancelFilterMenuItem});
            this.dataEditMenuItem.Name = "dataEditMenuItem";
            this.dataEditMenuItem.Size = new System.Drawing.Size(37, 20);
            this.dataEditMenuItem.Text = "&Edit";
            // 
            // dataFilterListMenuItem
            // 
            this.dataFilterListMenuItem.Name = "dataFilterListMenuItem";
            this.dataFilterListMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.dataFilterListMenuItem.Size = new System.Drawing.Size(166, 22);
            this.dataFilterListMenuItem.Text = "&Filter List...";
            this.dataFilterListMenuItem.ToolTipText = "Filter the contents of the current list";
            this.dataFilterListMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.dataFilterListMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.dataFilterListMenuItem.Click += new System.EventHandler(this.dataFilterListMenuItem_Click);
            // 
            // dataCancelFilterMenuItem
            // 
            this.dataCancelFilterMenuItem.Name = "dataCancelFilterMenuItem";
            this.dataCancelFilterMenuItem.Size = new System.Drawing.Size(166, 22);
            this.dataCancelFilterMenuItem.Text = "&Cancel Filter";
            this.dataCancelFilterMenuItem.ToolTipText = "Remove the list filter";
            this.dataCancelFilterMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.dataCancelFilterMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.dataCancelFilterMenuItem.Click += new System.EventHandler(this.dataCancelFilterMenuItem_Click);
            // 
            // chopEditMenuItem
            // 
            this.chopEditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disableChopTableToolStripMenuItem,
            this.disableChopRulesToolStripMenuItem,
            this.toolStripSeparator2,
            this.optionsImpSepMenuItem});
            this.chopEditMenuItem.Name = "chopEditMenuItem";
            this.chopEditMenuItem.Size = new System.Drawing.Size(37, 20);
            this.chopEditMenuItem.Text = "&Edit";
            // 
            // disableChopTableToolStripMenuItem
            // 
            this.disableChopTableToolStripMenuItem.CheckOnClick = true;
            this.disableChopTableToolStripMenuItem.Name = "disableChopTableToolStripMenuItem";
            this.disableChopTableToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.disableChopTableToolStripMenuItem.Text = "Disable Ta&ble";
            this.disableChopTableToolStripMenuItem.ToolTipText = "Enable/disable the use of the chop table";
            // 
            // disableChopRulesToolStripMenuItem
            // 
            this.disableChopRulesToolStripMenuItem.CheckOnClick = true;
            this.disableChopRulesToolStripMenuItem.Name = "disableChopRulesToolStripMenuItem";
            this.disableChopRulesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.disableChopRulesToolStripMenuItem.Text = "Disable &Rules";
            this.disableChopRulesToolStripMenuItem.ToolTipText = "Enable/disable the use of chopping rules";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
            // 
            // optionsImpSepMenuItem
            // 
            this.optionsImpSepMenuItem.CheckOnClick = true;
            this.optionsImpSepMenuItem.Name = "optionsImpSepMenuItem";
            this.optionsImpSepMenuItem.Size = new System.Drawing.Size(162, 22);
            this.optionsImpSepMenuItem.Text = "&Implicit Separation";
            this.optionsImpSepMenuItem.ToolTipText = "Enable/disable implicit separation";
            // 
            // regexlibEditMenuItem
            // 
            this.regexlibEditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.regexlibAddExpressionMenuItem,
            this.regexlibEditExpressionMenuItem,
            this.regexlibDeleteExpressionMenuItem});
            this.regexlibEditMenuItem.Name = "regexlibEditMenuItem";
            this.regexlibEditMenuItem.Size = new System.Drawing.Size(37, 20);
            this.regexlibEditMenuItem.Text = "&Edit";
            // 
            // regexlibAddExpressionMenuItem
            // 
            this.regexlibAddExpressionMenuItem.Name = "regexlibAddExpressionMenuItem";
            this.regexlibAddExpressionMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.regexlibAddExpressionMenuItem.Size = new System.Drawing.Size(197, 22);
            this.regexlibAddExpressionMenuItem.Text = "&Add Expression...";
            // 
            // regexlibEditExpressionMenuItem
            // 
            this.regexlibEditExpressionMenuItem.Name = "regexlibEditExpressionMenuItem";
            this.regexlibEditExpressionMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.regexlibEditExpressionMenuItem.Size = new System.Drawing.Size(197, 22);
            this.regexlibEditExpressionMenuItem.Text = "&Edit Expression...";
            // 
            // regexlibDeleteExpressionMenuItem
            // 
            this.regexlibDeleteExpressionMenuItem.Name = "regexlibDeleteExpressionMenuItem";
            this.regexlibDeleteExpressionMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.regexlibDeleteExpressionMenuItem.Size = new System.Drawing.Size(197, 22);
            this.regexlibDeleteExpressionMenuItem.Text = "&Delete Expression";
            // 
            // grammarEditMenuItem
            // 
            this.grammarEditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.grammarAddCategoryMenuItem,
            this.grammarChangeCatAbbrevMenuItem,
            this.toolStripSeparator6,
            this.grammarAddRuleMenuItem,
            this.grammarDeleteSelItemMenuItem});
            this.grammarEditMenuItem.Name = "grammarEditMenuItem";
            this.grammarEditMenuItem.Size = new System.Drawing.Size(37, 20);
            this.grammarEditMenuItem.Text = "&Edit";
            // 
            // grammarAddCategoryMenuItem
            // 
            this.grammarAddCategoryMenuItem.Name = "grammarAddCategoryMenuItem";
            this.grammarAddCategoryMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.grammarAddCategoryMenuItem.Size = new System.Drawing.Size(275, 22);
            this.grammarAddCategoryMenuItem.Text = "&Add Category...";
            this.grammarAddCategoryMenuItem.ToolTipText = "Add a new Grammar category";
            this.grammarAddCategoryMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.grammarAddCategoryMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // grammarChangeCatAbbrevMenuItem
            // 
            this.grammarChangeCatAbbrevMenuItem.Name = "grammarChangeCatAbbrevMenuItem";
            this.grammarChangeCatAbbrevMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.grammarChangeCatAbbrevMenuItem.Size = new System.Drawing.Size(275, 22);
            this.grammarChangeCatAbbrevMenuItem.Text = "&Change Category Abbreviation...";
            this.grammarChangeCatAbbrevMenuItem.ToolTipText = "Change the name of the selected Grammar category";
            this.grammarChangeCatAbbrevMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.grammarChangeCatAbbrevMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(272, 6);
            // 
            // grammarAddRuleMenuItem
            // 
            this.grammarAddRuleMenuItem.Name = "grammarAddRuleMenuItem";
            this.grammarAddRuleMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.grammarAddRuleMenuItem.Size = new System.Drawing.Size(275, 22);
            this.grammarAddRuleMenuItem.Text = "Add &Rule";
            this.grammarAddRuleMenuItem.ToolTipText = "Add a new Grammar rule";
            this.grammarAddRuleMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.grammarAddRuleMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // grammarDeleteSelItemMenuItem
            // 
            this.grammarDeleteSelItemMenuItem.Name = "grammarDeleteSelItemMenuItem";
            this.grammarDeleteSelItemMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.grammarDeleteSelItemMenuItem.Size = new System.Drawing.Size(275, 22);
            this.grammarDeleteSelItemMenuItem.Text = "&Delete Selected Item";
            this.grammarDeleteSelItemMenuItem.ToolTipText = "Delete the selected item in the tree";
            this.grammarDeleteSelItemMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.grammarDeleteSelItemMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // vocabEditMenuItem
            // 
            this.vocabEditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vocabFilterListMenuItem,
            this.toolStripSeparator7,
            this.vocabAddWordMenuItem,
            this.vocabDeleteWordMenuItem,
            this.vocabRenameWordMenuItem});
            this.vocabEditMenuItem.Name = "vocabEditMenuItem";
            this.vocabEditMenuItem.Size = new System.Drawing.Size(37, 20);
            this.vocabEditMenuItem.Text = "&Edit";
            // 
            // vocabFilterListMenuItem
            // 
            this.vocabFilterListMenuItem.Name = "vocabFilterListMenuItem";
            this.vocabFilterListMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.vocabFilterListMenuItem.Size = new System.Drawing.Size(193, 22);
            this.vocabFilterListMenuItem.Text = "&Filter List...";
            this.vocabFilterListMenuItem.ToolTipText = "Filter the view of the vocabulary list";
            this.vocabFilterListMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.vocabFilterListMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(190, 6);
            // 
            // vocabAddWordMenuItem
            // 
            this.vocabAddWordMenuItem.Name = "vocabAddWordMenuItem";
            this.vocabAddWordMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.vocabAddWordMenuItem.Size = new System.Drawing.Size(193, 22);
            this.vocabAddWordMenuItem.Text = "&Add Word...";
            this.vocabAddWordMenuItem.ToolTipText = "Add new vocabulary word";
            this.vocabAddWordMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.vocabAddWordMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // vocabDeleteWordMenuItem
            // 
            this.vocabDeleteWordMenuItem.Name = "vocabDeleteWordMenuItem";
            this.vocabDeleteWordMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.vocabDeleteWordMenuItem.Size = new System.Drawing.Size(193, 22);
            this.vocabDeleteWordMenuItem.Text = "&Delete Word...";
            this.vocabDeleteWordMenuItem.ToolTipText = "Delete the selected vocabulary words";
            this.vocabDeleteWordMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.vocabDeleteWordMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // vocabRenameWordMenuItem
            // 
            this.vocabRenameWordMenuItem.Name = "vocabRenameWordMenuItem";
            this.vocabRenameWordMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.vocabRenameWordMenuItem.Size = new System.Drawing.Size(193, 22);
            this.vocabRenameWordMenuItem.Text = "&Rename Word...";
            this.vocabRenameWordMenuItem.ToolTipText = "Rename the selected vocabulary word";
            this.vocabRenameWordMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.vocabRenameWordMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            // 
            // searchMenuItem
            // 
            this.searchMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchFindMenuItem,
            this.searchFindNextMenuItem,
            this.toolStripSeparator3,
            this.searchGoToMenuItem});
            this.searchMenuItem.Name = "searchMenuItem";
            this.searchMenuItem.Size = new System.Drawing.Size(52, 20);
            this.searchMenuItem.Text = "&Search";
            // 
            // searchFindMenuItem
            // 
            this.searchFindMenuItem.Name = "searchFindMenuItem";
            this.searchFindMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.searchFindMenuItem.Size = new System.Drawing.Size(153, 22);
            this.searchFindMenuItem.Text = "&Find...";
            this.searchFindMenuItem.ToolTipText = "Find an item in the list";
            this.searchFindMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.searchFindMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.searchFindMenuItem.Click += new System.EventHandler(this.searchFindMenuItem_Click);
            // 
            // searchFindNextMenuItem
            // 
            this.searchFindNextMenuItem.Name = "searchFindNextMenuItem";
            this.searchFindNextMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.searchFindNextMenuItem.Size = new System.Drawing.Size(153, 22);
            this.searchFindNextMenuItem.Text = "Find &Next";
            this.searchFindNextMenuItem.ToolTipText = "Find the next item matching the search criteria";
            this.searchFindNextMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.searchFindNextMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.searchFindNextMenuItem.Click += new System.EventHandler(this.searchFindNextMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(150, 6);
            // 
            // searchGoToMenuItem
            // 
            this.searchGoToMenuItem.Name = "searchGoToMenuItem";
            this.searchGoToMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.searchGoToMenuItem.Size = new System.Drawing.Size(153, 22);
            this.searchGoToMenuItem.Text = "&Go To...";
            this.searchGoToMenuItem.ToolTipText = "Go to a specified character";
            this.searchGoToMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.searchGoToMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.searchGoToMenuItem.Click += new System.EventHandler(this.searchGoToMenuItem_Click);
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshParseResultsMenuItem,
            this.toolStripSeparator11,
            this.setLocaleMenuItem});
            this.optionsMenuItem.Name = "optionsMenuItem";
            this.optionsMenuItem.Size = new System.Drawing.Size(56, 20);
            this.optionsMenuItem.Text = "&Options";
            // 
            // refreshParseResultsMenuItem
            // 
            this.refreshParseResultsMenuItem.Image = global::FendeVel.ParseTool.Properties.Resources.refresh;
            this.refreshParseResultsMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshParseResultsMenuItem.Name = "refreshParseResultsMenuItem";
            this.refreshParseResultsMenuItem.Size = new System.Drawing.Size(180, 22);
            this.refreshParseResultsMenuItem.Text = "&Refresh Parse Results";
            this.refreshParseResultsMenuItem.Click += new System.EventHandler(this.refreshParse_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(177, 6);
            // 
            // setLocaleMenuItem
            // 
            this.setLocaleMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setLocaleMenuItem.Name = "setLocaleMenuItem";
            this.setLocaleMenuItem.Size = new System.Drawing.Size(180, 22);
            this.setLocaleMenuItem.Text = "&Set QKB...";
            this.setLocaleMenuItem.ToolTipText = "Set the active Quality Knowledge Base";
            this.setLocaleMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.setLocaleMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.setLocaleMenuItem.Click += new System.EventHandler(this.setLocaleButton_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpTopicsMenuItem,
            this.helpAboutMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpMenuItem.Text = "&Help";
            // 
            // helpTopicsMenuItem
            // 
            this.helpTopicsMenuItem.Name = "helpTopicsMenuItem";
            this.helpTopicsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpTopicsMenuItem.Size = new System.Drawing.Size(147, 22);
            this.helpTopicsMenuItem.Text = "&Help Topics";
            this.helpTopicsMenuItem.ToolTipText = "Display index of Help topics";
            this.helpTopicsMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.helpTopicsMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.helpTopicsMenuItem.Click += new System.EventHandler(this.helpTopicsMenuItem_Click);
            // 
            // helpAboutMenuItem
            // 
            this.helpAboutMenuItem.Name = "helpAboutMenuItem";
            this.helpAboutMenuItem.Size = new System.Drawing.Size(147, 22);
            this.helpAboutMenuItem.Text = "&About...";
            this.helpAboutMenuItem.ToolTipText = "About Parse Definition Quick Editor";
            this.helpAboutMenuItem.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            this.helpAboutMenuItem.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.helpAboutMenuItem.Click += new System.EventHandler(this.helpAboutMenuItem_Click);
            // 
            // parseToolStatusStrip
            // 
            this.parseToolStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentStatusStatusLabel,
            this.filterIconStatusLabel,
            this.itemCountStatusLabel,
            this.localeStatusLabel});
            this.parseToolStatusStrip.Location = new System.Drawing.Point(0, 620);
            this.parseToolStatusStrip.Name = "parseToolStatusStrip";
            this.parseToolStatusStrip.Size = new System.Drawing.Size(990, 25);
            this.parseToolStatusStrip.TabIndex = 3;
            this.parseToolStatusStrip.Text = "statusStrip1";
            // 
            // currentStatusStatusLabel
            // 
            this.currentStatusStatusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.currentStatusStatusLabel.Name = "currentStatusStatusLabel";
            this.currentStatusStatusLabel.Size = new System.Drawing.Size(473, 20);
            this.currentStatusStatusLabel.Spring = true;
            this.currentStatusStatusLabel.Text = "Ready";
            this.currentStatusStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterIconStatusLabel
            // 
            this.filterIconStatusLabel.AutoSize = false;
            this.filterIconStatusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.filterIconStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterIconStatusLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.filterIconStatusLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.filterIconStatusLabel.Name = "filterIconStatusLabel";
            this.filterIconStatusLabel.Size = new System.Drawing.Size(22, 20);
            this.filterIconStatusLabel.Text = "toolStripStatusLabel1";
            // 
            // itemCountStatusLabel
            // 
            this.itemCountStatusLabel.AutoSize = false;
            this.itemCountStatusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.itemCountStatusLabel.Name = "itemCountStatusLabel";
            this.itemCountStatusLabel.Size = new System.Drawing.Size(200, 20);
            this.itemCountStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // localeStatusLabel
            // 
            this.localeStatusLabel.AutoSize = false;
            this.localeStatusLabel.Name = "localeStatusLabel";
            this.localeStatusLabel.Size = new System.Drawing.Size(280, 20);
            this.localeStatusLabel.Text = "QKB: None    Locale: None";
            this.localeStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // categoryContextMenu
            // 
            this.categoryContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.assignCatMenuItem,
            this.removeCategoryMenuItem,
            this.toolStripSeparator8,
            this.createDerivedMenuItem,
            this.removeRuleMenuItem,
            this.toolStripSeparator9,
            this.deriveRootCategoryMenuItem,
            this.removeRootRuleMenuItem});
            this.categoryContextMenu.Name = "categoryContextMenu";
            this.categoryContextMenu.Size = new System.Drawing.Size(253, 148);
            // 
            // assignCatMenuItem
            // 
            this.assignCatMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCatMenuItem});
            this.assignCatMenuItem.Name = "assignCatMenuItem";
            this.assignCatMenuItem.Size = new System.Drawing.Size(252, 22);
            this.assignCatMenuItem.Text = "&Assign Basic Category";
            // 
            // addCatMenuItem
            // 
            this.addCatMenuItem.Name = "addCatMenuItem";
            this.addCatMenuItem.Size = new System.Drawing.Size(167, 22);
            this.addCatMenuItem.Tag = "";
            this.addCatMenuItem.Text = "&Create Category...";
            this.addCatMenuItem.Click += new System.EventHandler(this.categoryContextMenu_ItemClick);
            // 
            // removeCategoryMenuItem
            // 
            this.removeCategoryMenuItem.Name = "removeCategoryMenuItem";
            this.removeCategoryMenuItem.Size = new System.Drawing.Size(252, 22);
            this.removeCategoryMenuItem.Text = "&Unassign Basic Category";
            this.removeCategoryMenuItem.Click += new System.EventHandler(this.removeCategoryMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(249, 6);
            // 
            // createDerivedMenuItem
            // 
            this.createDerivedMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDerivedCatMenuItem});
            this.createDerivedMenuItem.Name = "createDerivedMenuItem";
            this.createDerivedMenuItem.Size = new System.Drawing.Size(252, 22);
            this.createDerivedMenuItem.Text = "Add Rule To &Derived Category";
            // 
            // addDerivedCatMenuItem
            // 
            this.addDerivedCatMenuItem.Name = "addDerivedCatMenuItem";
            this.addDerivedCatMenuItem.Size = new System.Drawing.Size(167, 22);
            this.addDerivedCatMenuItem.Text = "&Create Category...";
            this.addDerivedCatMenuItem.Click += new System.EventHandler(this.addDerivedCatMenuItem_Click);
            // 
            // removeRuleMenuItem
            // 
            this.removeRuleMenuItem.Name = "removeRuleMenuItem";
            this.removeRuleMenuItem.Size = new System.Drawing.Size(252, 22);
            this.removeRuleMenuItem.Text = "&Remove Rule From Derived Category";
            this.removeRuleMenuItem.Click += new System.EventHandler(this.removeRuleMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(249, 6);
            // 
            // deriveRootCategoryMenuItem
            // 
            this.deriveRootCategoryMenuItem.Name = "deriveRootCategoryMenuItem";
            this.deriveRootCategoryMenuItem.Size = new System.Drawing.Size(252, 22);
            this.deriveRootCategoryMenuItem.Text = "Derive Root &Category From Rule";
            this.deriveRootCategoryMenuItem.Click += new System.EventHandler(this.deriveRootCategoryMenuItem_Click);
            // 
            // removeRootRuleMenuItem
            // 
            this.removeRootRuleMenuItem.Name = "removeRootRuleMenuItem";
            this.removeRootRuleMenuItem.Size = new System.Drawing.Size(252, 22);
            this.removeRootRuleMenuItem.Text = "Remove Rule &From Root Category";
            this.removeRootRuleMenuItem.Click += new System.EventHandler(this.removeRootRuleMenuItem_Click);
            // 
            // wordContextMenu
            // 
            this.wordContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adjChopMenuItem});
            this.wordContextMenu.Name = "wordContextMenu";
            this.wordContextMenu.Size = new System.Drawing.Size(166, 26);
            // 
            // adjChopMenuItem
            // 
            this.adjChopMenuItem.Name = "adjChopMenuItem";
            this.adjChopMenuItem.Size = new System.Drawing.Size(165, 22);
            this.adjChopMenuItem.Text = "&Adjust Chopping...";
            this.adjChopMenuItem.Click += new System.EventHandler(this.adjChopMenuItem_Click);
            // 
            // elementContextMenu
            // 
            this.elementContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.assignElementCatMenuItem,
            this.unassignElementCatMenuItem});
            this.elementContextMenu.Name = "elementContextMenu";
            this.elementContextMenu.Size = new System.Drawing.Size(193, 48);
            // 
            // assignElementCatMenuItem
            // 
            this.assignElementCatMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createCatMenuItem});
            this.assignElementCatMenuItem.Name = "assignElementCatMenuItem";
            this.assignElementCatMenuItem.Size = new System.Drawing.Size(192, 22);
            this.assignElementCatMenuItem.Text = "&Assign Basic Category";
            // 
            // createCatMenuItem
            // 
            this.createCatMenuItem.Name = "createCatMenuItem";
            this.createCatMenuItem.Size = new System.Drawing.Size(167, 22);
            this.createCatMenuItem.Text = "&Create Category...";
            this.createCatMenuItem.Click += new System.EventHandler(this.elementContextMenu_ItemClick);
            // 
            // unassignElementCatMenuItem
            // 
            this.unassignElementCatMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementCatMenuItem});
            this.unassignElementCatMenuItem.Name = "unassignElementCatMenuItem";
            this.unassignElementCatMenuItem.Size = new System.Drawing.Size(192, 22);
            this.unassignElementCatMenuItem.Text = "&Unassign Basic Category";
            // 
            // elementCatMenuItem
            // 
            this.elementCatMenuItem.Name = "elementCatMenuItem";
            this.elementCatMenuItem.Size = new System.Drawing.Size(165, 22);
            this.elementCatMenuItem.Text = "(Category Abbrev)";
            this.elementCatMenuItem.Click += new System.EventHandler(this.elementCatMenuItem_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(315, 161);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "&Delete";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(315, 132);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "&Edit...";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(315, 103);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "&Add...";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17});
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(9, 103);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(300, 270);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Category";
            this.columnHeader16.Width = 140;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Likelihood";
            this.columnHeader17.Width = 130;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "&Categories:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(9, 46);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(300, 20);
            this.textBox1.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "&Word:";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Controls.Add(this.panel3);
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(982, 545);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Vocabulary";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 182);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(158, 13);
            this.label12.TabIndex = 23;
            this.label12.Text = "Editing the selected vocabulary:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitContainer2);
            this.panel3.Location = new System.Drawing.Point(8, 199);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(960, 341);
            this.panel3.TabIndex = 22;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Location = new System.Drawing.Point(5, 4);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.wordList);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer2.Size = new System.Drawing.Size(952, 334);
            this.splitContainer2.SplitterDistance = 463;
            this.splitContainer2.TabIndex = 22;
            // 
            // wordList
            // 
            this.wordList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wordList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.wordList.FullRowSelect = true;
            this.wordList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.wordList.HideSelection = false;
            this.wordList.Location = new System.Drawing.Point(3, 2);
            this.wordList.Name = "wordList";
            this.wordList.Size = new System.Drawing.Size(457, 318);
            this.wordList.TabIndex = 8;
            this.wordList.UseCompatibleStateImageBehavior = false;
            this.wordList.View = System.Windows.Forms.View.Details;
            this.wordList.VirtualMode = true;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Word";
            this.columnHeader4.Width = 280;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.delWordCat);
            this.groupBox1.Controls.Add(this.editWordCat);
            this.groupBox1.Controls.Add(this.addWordCat);
            this.groupBox1.Controls.Add(this.wordCatList);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.wordText);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(479, 323);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Word properties";
            // 
            // delWordCat
            // 
            this.delWordCat.Location = new System.Drawing.Point(315, 161);
            this.delWordCat.Name = "delWordCat";
            this.delWordCat.Size = new System.Drawing.Size(75, 23);
            this.delWordCat.TabIndex = 13;
            this.delWordCat.Text = "&Delete";
            this.delWordCat.UseVisualStyleBackColor = true;
            // 
            // editWordCat
            // 
            this.editWordCat.Location = new System.Drawing.Point(315, 132);
            this.editWordCat.Name = "editWordCat";
            this.editWordCat.Size = new System.Drawing.Size(75, 23);
            this.editWordCat.TabIndex = 12;
            this.editWordCat.Text = "&Edit...";
            this.editWordCat.UseVisualStyleBackColor = true;
            // 
            // addWordCat
            // 
            this.addWordCat.Location = new System.Drawing.Point(315, 103);
            this.addWordCat.Name = "addWordCat";
            this.addWordCat.Size = new System.Drawing.Size(75, 23);
            this.addWordCat.TabIndex = 11;
            this.addWordCat.Text = "&Add...";
            this.addWordCat.UseVisualStyleBackColor = true;
            // 
            // wordCatList
            // 
            this.wordCatList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader18,
            this.columnHeader19});
            this.wordCatList.FullRowSelect = true;
            this.wordCatList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.wordCatList.HideSelection = false;
            this.wordCatList.Location = new System.Drawing.Point(9, 103);
            this.wordCatList.MultiSelect = false;
            this.wordCatList.Name = "wordCatList";
            this.wordCatList.Size = new System.Drawing.Size(300, 214);
            this.wordCatList.TabIndex = 10;
            this.wordCatList.UseCompatibleStateImageBehavior = false;
            this.wordCatList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Category";
            this.columnHeader18.Width = 140;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Likelihood";
            this.columnHeader19.Width = 130;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 87);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "&Categories:";
            // 
            // wordText
            // 
            this.wordText.Location = new System.Drawing.Point(9, 46);
            this.wordText.Name = "wordText";
            this.wordText.ReadOnly = true;
            this.wordText.Size = new System.Drawing.Size(300, 20);
            this.wordText.TabIndex = 9;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 30);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "&Word:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonChangeVocab);
            this.panel2.Controls.Add(this.buttonSaveVocab);
            this.panel2.Controls.Add(this.buttonDownVocab);
            this.panel2.Controls.Add(this.buttonUpVocab);
            this.panel2.Controls.Add(this.listViewVocabs);
            this.panel2.Controls.Add(this.buttonDeleteVocab);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.buttonAddVocab);
            this.panel2.Location = new System.Drawing.Point(3, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(965, 161);
            this.panel2.TabIndex = 19;
            // 
            // buttonChangeVocab
            // 
            this.buttonChangeVocab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonChangeVocab.ImageList = this.buttonImages;
            this.buttonChangeVocab.Location = new System.Drawing.Point(551, 39);
            this.buttonChangeVocab.Name = "buttonChangeVocab";
            this.buttonChangeVocab.Size = new System.Drawing.Size(24, 23);
            this.buttonChangeVocab.TabIndex = 3;
            this.toolTip1.SetToolTip(this.buttonChangeVocab, "Choose different vocabulary or edit flag");
            this.buttonChangeVocab.UseVisualStyleBackColor = true;
            // 
            // buttonSaveVocab
            // 
            this.buttonSaveVocab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSaveVocab.ImageList = this.buttonImages;
            this.buttonSaveVocab.Location = new System.Drawing.Point(551, 133);
            this.buttonSaveVocab.Name = "buttonSaveVocab";
            this.buttonSaveVocab.Size = new System.Drawing.Size(24, 23);
            this.buttonSaveVocab.TabIndex = 7;
            this.toolTip1.SetToolTip(this.buttonSaveVocab, "Save vocabulary file");
            this.buttonSaveVocab.UseVisualStyleBackColor = true;
            // 
            // buttonDownVocab
            // 
            this.buttonDownVocab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonDownVocab.ImageList = this.buttonImages;
            this.buttonDownVocab.Location = new System.Drawing.Point(551, 110);
            this.buttonDownVocab.Name = "buttonDownVocab";
            this.buttonDownVocab.Size = new System.Drawing.Size(24, 23);
            this.buttonDownVocab.TabIndex = 6;
            this.toolTip1.SetToolTip(this.buttonDownVocab, "Move vocabulary down");
            this.buttonDownVocab.UseVisualStyleBackColor = true;
            // 
            // buttonUpVocab
            // 
            this.buttonUpVocab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonUpVocab.ImageList = this.buttonImages;
            this.buttonUpVocab.Location = new System.Drawing.Point(551, 86);
            this.buttonUpVocab.Name = "buttonUpVocab";
            this.buttonUpVocab.Size = new System.Drawing.Size(24, 23);
            this.buttonUpVocab.TabIndex = 5;
            this.toolTip1.SetToolTip(this.buttonUpVocab, "Move vocabulary up");
            this.buttonUpVocab.UseVisualStyleBackColor = true;
            // 
            // listViewVocabs
            // 
            this.listViewVocabs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderVocab,
            this.columnHeaderStop});
            this.listViewVocabs.FullRowSelect = true;
            this.listViewVocabs.HideSelection = false;
            this.listViewVocabs.Location = new System.Drawing.Point(13, 15);
            this.listViewVocabs.MultiSelect = false;
            this.listViewVocabs.Name = "listViewVocabs";
            this.listViewVocabs.Size = new System.Drawing.Size(532, 140);
            this.listViewVocabs.TabIndex = 1;
            this.listViewVocabs.UseCompatibleStateImageBehavior = false;
            this.listViewVocabs.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderVocab
            // 
            this.columnHeaderVocab.Text = "Vocabulary";
            this.columnHeaderVocab.Width = 380;
            // 
            // columnHeaderStop
            // 
            this.columnHeaderStop.Text = "Stop flag";
            // 
            // buttonDeleteVocab
            // 
            this.buttonDeleteVocab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonDeleteVocab.ImageList = this.buttonImages;
            this.buttonDeleteVocab.Location = new System.Drawing.Point(551, 62);
            this.buttonDeleteVocab.Name = "buttonDeleteVocab";
            this.buttonDeleteVocab.Size = new System.Drawing.Size(24, 23);
            this.buttonDeleteVocab.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonDeleteVocab, "Remove vocabulary from definition");
            this.buttonDeleteVocab.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, -1);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(153, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Vocabularies used in definition:";
            // 
            // buttonAddVocab
            // 
            this.buttonAddVocab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonAddVocab.ImageList = this.buttonImages;
            this.buttonAddVocab.Location = new System.Drawing.Point(551, 16);
            this.buttonAddVocab.Name = "buttonAddVocab";
            this.buttonAddVocab.Size = new System.Drawing.Size(24, 23);
            this.buttonAddVocab.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonAddVocab, "Add a vocabulary to the definition");
            this.buttonAddVocab.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel5);
            this.tabPage3.Controls.Add(this.panel4);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(982, 545);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Grammar";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.splitContainer1);
            this.panel5.Location = new System.Drawing.Point(11, 79);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(970, 465);
            this.panel5.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grammarRulesView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertiesGroup);
            this.splitContainer1.Size = new System.Drawing.Size(970, 465);
            this.splitContainer1.SplitterDistance = 323;
            this.splitContainer1.TabIndex = 0;
            // 
            // grammarRulesView
            // 
            this.grammarRulesView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grammarRulesView.HideSelection = false;
            this.grammarRulesView.ImageIndex = 0;
            this.grammarRulesView.ImageList = this.grammarImages;
            this.grammarRulesView.Location = new System.Drawing.Point(4, 3);
            this.grammarRulesView.Name = "grammarRulesView";
            this.grammarRulesView.SelectedImageIndex = 0;
            this.grammarRulesView.Size = new System.Drawing.Size(308, 447);
            this.grammarRulesView.TabIndex = 4;
            // 
            // propertiesGroup
            // 
            this.propertiesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertiesGroup.Controls.Add(this.moveCategoryDown);
            this.propertiesGroup.Controls.Add(this.moveCategoryUp);
            this.propertiesGroup.Controls.Add(this.delCategory);
            this.propertiesGroup.Controls.Add(this.editCategory);
            this.propertiesGroup.Controls.Add(this.addCategory);
            this.propertiesGroup.Controls.Add(this.ruleCatList);
            this.propertiesGroup.Controls.Add(this.priorityDropList);
            this.propertiesGroup.Controls.Add(this.priorityLabel);
            this.propertiesGroup.Controls.Add(this.typeOpt2);
            this.propertiesGroup.Controls.Add(this.typeOpt1);
            this.propertiesGroup.Controls.Add(this.typeLabel);
            this.propertiesGroup.Controls.Add(this.nameText);
            this.propertiesGroup.Controls.Add(this.nameLabel);
            this.propertiesGroup.Controls.Add(this.abbrevText);
            this.propertiesGroup.Controls.Add(this.abbrevLabel);
            this.propertiesGroup.Location = new System.Drawing.Point(3, 3);
            this.propertiesGroup.Name = "propertiesGroup";
            this.propertiesGroup.Size = new System.Drawing.Size(633, 453);
            this.propertiesGroup.TabIndex = 3;
            this.propertiesGroup.TabStop = false;
            this.propertiesGroup.Text = "Properties";
            // 
            // moveCategoryDown
            // 
            this.moveCategoryDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.moveCategoryDown.ImageList = this.buttonImages;
            this.moveCategoryDown.Location = new System.Drawing.Point(233, 349);
            this.moveCategoryDown.Name = "moveCategoryDown";
            this.moveCategoryDown.Size = new System.Drawing.Size(24, 23);
            this.moveCategoryDown.TabIndex = 15;
            this.toolTip1.SetToolTip(this.moveCategoryDown, "Move category down");
            this.moveCategoryDown.UseVisualStyleBackColor = true;
            // 
            // moveCategoryUp
            // 
            this.moveCategoryUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.moveCategoryUp.ImageList = this.buttonImages;
            this.moveCategoryUp.Location = new System.Drawing.Point(233, 320);
            this.moveCategoryUp.Name = "moveCategoryUp";
            this.moveCategoryUp.Size = new System.Drawing.Size(24, 23);
            this.moveCategoryUp.TabIndex = 14;
            this.toolTip1.SetToolTip(this.moveCategoryUp, "Move category up");
            this.moveCategoryUp.UseVisualStyleBackColor = true;
            // 
            // delCategory
            // 
            this.delCategory.Location = new System.Drawing.Point(233, 281);
            this.delCategory.Name = "delCategory";
            this.delCategory.Size = new System.Drawing.Size(75, 23);
            this.delCategory.TabIndex = 13;
            this.delCategory.Text = "&Remove";
            this.delCategory.UseVisualStyleBackColor = true;
            // 
            // editCategory
            // 
            this.editCategory.Location = new System.Drawing.Point(233, 251);
            this.editCategory.Name = "editCategory";
            this.editCategory.Size = new System.Drawing.Size(75, 23);
            this.editCategory.TabIndex = 12;
            this.editCategory.Text = "&Edit...";
            this.editCategory.UseVisualStyleBackColor = true;
            // 
            // addCategory
            // 
            this.addCategory.Location = new System.Drawing.Point(232, 221);
            this.addCategory.Name = "addCategory";
            this.addCategory.Size = new System.Drawing.Size(75, 23);
            this.addCategory.TabIndex = 11;
            this.addCategory.Text = "&Add...";
            this.addCategory.UseVisualStyleBackColor = true;
            // 
            // ruleCatList
            // 
            this.ruleCatList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.ruleCatList.FullRowSelect = true;
            this.ruleCatList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ruleCatList.HideSelection = false;
            this.ruleCatList.Location = new System.Drawing.Point(6, 221);
            this.ruleCatList.MultiSelect = false;
            this.ruleCatList.Name = "ruleCatList";
            this.ruleCatList.Size = new System.Drawing.Size(220, 226);
            this.ruleCatList.SmallImageList = this.grammarImages;
            this.ruleCatList.TabIndex = 10;
            this.ruleCatList.UseCompatibleStateImageBehavior = false;
            this.ruleCatList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Category";
            this.columnHeader3.Width = 180;
            // 
            // priorityDropList
            // 
            this.priorityDropList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.priorityDropList.FormattingEnabled = true;
            this.priorityDropList.Location = new System.Drawing.Point(6, 183);
            this.priorityDropList.Name = "priorityDropList";
            this.priorityDropList.Size = new System.Drawing.Size(220, 21);
            this.priorityDropList.TabIndex = 9;
            // 
            // priorityLabel
            // 
            this.priorityLabel.Location = new System.Drawing.Point(3, 166);
            this.priorityLabel.Name = "priorityLabel";
            this.priorityLabel.Size = new System.Drawing.Size(217, 14);
            this.priorityLabel.TabIndex = 7;
            this.priorityLabel.Text = "&Priority:";
            // 
            // typeOpt2
            // 
            this.typeOpt2.AutoSize = true;
            this.typeOpt2.Location = new System.Drawing.Point(66, 136);
            this.typeOpt2.Name = "typeOpt2";
            this.typeOpt2.Size = new System.Drawing.Size(62, 17);
            this.typeOpt2.TabIndex = 8;
            this.typeOpt2.TabStop = true;
            this.typeOpt2.Text = "&Derived";
            this.typeOpt2.UseVisualStyleBackColor = true;
            // 
            // typeOpt1
            // 
            this.typeOpt1.AutoSize = true;
            this.typeOpt1.Location = new System.Drawing.Point(9, 136);
            this.typeOpt1.Name = "typeOpt1";
            this.typeOpt1.Size = new System.Drawing.Size(51, 17);
            this.typeOpt1.TabIndex = 7;
            this.typeOpt1.TabStop = true;
            this.typeOpt1.Text = "&Basic";
            this.typeOpt1.UseVisualStyleBackColor = true;
            // 
            // typeLabel
            // 
            this.typeLabel.Location = new System.Drawing.Point(6, 119);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(100, 14);
            this.typeLabel.TabIndex = 4;
            this.typeLabel.Text = "Type:";
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(6, 89);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(220, 20);
            this.nameText.TabIndex = 6;
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(3, 72);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(223, 14);
            this.nameLabel.TabIndex = 2;
            this.nameLabel.Text = "&Name:";
            // 
            // abbrevText
            // 
            this.abbrevText.Location = new System.Drawing.Point(6, 42);
            this.abbrevText.Name = "abbrevText";
            this.abbrevText.ReadOnly = true;
            this.abbrevText.Size = new System.Drawing.Size(220, 20);
            this.abbrevText.TabIndex = 5;
            // 
            // abbrevLabel
            // 
            this.abbrevLabel.Location = new System.Drawing.Point(3, 25);
            this.abbrevLabel.Name = "abbrevLabel";
            this.abbrevLabel.Size = new System.Drawing.Size(223, 14);
            this.abbrevLabel.TabIndex = 0;
            this.abbrevLabel.Text = "Abbre&viation:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.textBoxGrammar);
            this.panel4.Controls.Add(this.buttonSaveGrammar);
            this.panel4.Controls.Add(this.buttonChangeGrammar);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(617, 61);
            this.panel4.TabIndex = 0;
            // 
            // textBoxGrammar
            // 
            this.textBoxGrammar.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxGrammar.Location = new System.Drawing.Point(11, 22);
            this.textBoxGrammar.Name = "textBoxGrammar";
            this.textBoxGrammar.ReadOnly = true;
            this.textBoxGrammar.Size = new System.Drawing.Size(532, 20);
            this.textBoxGrammar.TabIndex = 10;
            // 
            // buttonSaveGrammar
            // 
            this.buttonSaveGrammar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSaveGrammar.Location = new System.Drawing.Point(574, 19);
            this.buttonSaveGrammar.Name = "buttonSaveGrammar";
            this.buttonSaveGrammar.Size = new System.Drawing.Size(24, 23);
            this.buttonSaveGrammar.TabIndex = 3;
            this.toolTip1.SetToolTip(this.buttonSaveGrammar, "Save grammar file");
            this.buttonSaveGrammar.UseVisualStyleBackColor = true;
            // 
            // buttonChangeGrammar
            // 
            this.buttonChangeGrammar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonChangeGrammar.Location = new System.Drawing.Point(550, 19);
            this.buttonChangeGrammar.Name = "buttonChangeGrammar";
            this.buttonChangeGrammar.Size = new System.Drawing.Size(24, 23);
            this.buttonChangeGrammar.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonChangeGrammar, "Choose different grammar");
            this.buttonChangeGrammar.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 6);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(134, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Grammar used in definition:";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.label10);
            this.tabPage6.Controls.Add(this.panel1);
            this.tabPage6.Controls.Add(this.regexList);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(982, 545);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Normalization Regexlib";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 192);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(142, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Editing the selected regexlib:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonChangeRgx);
            this.panel1.Controls.Add(this.buttonSaveRgx);
            this.panel1.Controls.Add(this.buttonDownRgx);
            this.panel1.Controls.Add(this.buttonUpRgx);
            this.panel1.Controls.Add(this.buttonDeleteRgx);
            this.panel1.Controls.Add(this.buttonAddRgx);
            this.panel1.Controls.Add(this.listViewRegexlibs);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(970, 167);
            this.panel1.TabIndex = 18;
            // 
            // buttonChangeRgx
            // 
            this.buttonChangeRgx.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonChangeRgx.Location = new System.Drawing.Point(538, 48);
            this.buttonChangeRgx.Name = "buttonChangeRgx";
            this.buttonChangeRgx.Size = new System.Drawing.Size(24, 23);
            this.buttonChangeRgx.TabIndex = 3;
            this.toolTip1.SetToolTip(this.buttonChangeRgx, "Choose different regexlib");
            this.buttonChangeRgx.UseVisualStyleBackColor = true;
            // 
            // buttonSaveRgx
            // 
            this.buttonSaveRgx.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSaveRgx.Location = new System.Drawing.Point(538, 143);
            this.buttonSaveRgx.Name = "buttonSaveRgx";
            this.buttonSaveRgx.Size = new System.Drawing.Size(24, 23);
            this.buttonSaveRgx.TabIndex = 7;
            this.toolTip1.SetToolTip(this.buttonSaveRgx, "Save normalization regexlib file");
            this.buttonSaveRgx.UseVisualStyleBackColor = true;
            // 
            // buttonDownRgx
            // 
            this.buttonDownRgx.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonDownRgx.Location = new System.Drawing.Point(538, 120);
            this.buttonDownRgx.Name = "buttonDownRgx";
            this.buttonDownRgx.Size = new System.Drawing.Size(24, 23);
            this.buttonDownRgx.TabIndex = 6;
            this.toolTip1.SetToolTip(this.buttonDownRgx, "Move normalization regexlib down");
            this.buttonDownRgx.UseVisualStyleBackColor = true;
            // 
            // buttonUpRgx
            // 
            this.buttonUpRgx.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonUpRgx.Location = new System.Drawing.Point(538, 96);
            this.buttonUpRgx.Name = "buttonUpRgx";
            this.buttonUpRgx.Size = new System.Drawing.Size(24, 23);
            this.buttonUpRgx.TabIndex = 5;
            this.toolTip1.SetToolTip(this.buttonUpRgx, "Move normalization regexlib up");
            this.buttonUpRgx.UseVisualStyleBackColor = true;
            // 
            // buttonDeleteRgx
            // 
            this.buttonDeleteRgx.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonDeleteRgx.Location = new System.Drawing.Point(538, 72);
            this.buttonDeleteRgx.Name = "buttonDeleteRgx";
            this.buttonDeleteRgx.Size = new System.Drawing.Size(24, 23);
            this.buttonDeleteRgx.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonDeleteRgx, "Remove normalization regexlib from definition");
            this.buttonDeleteRgx.UseVisualStyleBackColor = true;
            // 
            // buttonAddRgx
            // 
            this.buttonAddRgx.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonAddRgx.Location = new System.Drawing.Point(538, 25);
            this.buttonAddRgx.Name = "buttonAddRgx";
            this.buttonAddRgx.Size = new System.Drawing.Size(24, 23);
            this.buttonAddRgx.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonAddRgx, "Add a normalization regexlib to definition");
            this.buttonAddRgx.UseVisualStyleBackColor = true;
            // 
            // listViewRegexlibs
            // 
            this.listViewRegexlibs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderRegexlib});
            this.listViewRegexlibs.FullRowSelect = true;
            this.listViewRegexlibs.HideSelection = false;
            this.listViewRegexlibs.Location = new System.Drawing.Point(0, 24);
            this.listViewRegexlibs.MultiSelect = false;
            this.listViewRegexlibs.Name = "listViewRegexlibs";
            this.listViewRegexlibs.Size = new System.Drawing.Size(532, 140);
            this.listViewRegexlibs.TabIndex = 1;
            this.listViewRegexlibs.UseCompatibleStateImageBehavior = false;
            this.listViewRegexlibs.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderRegexlib
            // 
            this.columnHeaderRegexlib.Text = "Regexlib";
            this.columnHeaderRegexlib.Width = 380;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(199, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Normalization regexlibs used in definition:";
            // 
            // regexList
            // 
            this.regexList.AllowDrop = true;
            this.regexList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.regexList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15});
            this.regexList.FullRowSelect = true;
            this.regexList.GridLines = true;
            this.regexList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.regexList.HideSelection = false;
            this.regexList.Location = new System.Drawing.Point(3, 208);
            this.regexList.MultiSelect = false;
            this.regexList.Name = "regexList";
            this.regexList.Size = new System.Drawing.Size(970, 384);
            this.regexList.TabIndex = 8;
            this.regexList.UseCompatibleStateImageBehavior = false;
            this.regexList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Regular Expression";
            this.columnHeader13.Width = 300;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Substitution";
            this.columnHeader14.Width = 200;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Notes";
            this.columnHeader15.Width = 300;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chopTab);
            this.tabPage2.Controls.Add(this.panel6);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(982, 545);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Chopper";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // chopTab
            // 
            this.chopTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chopTab.Controls.Add(this.tabPageChopTable);
            this.chopTab.Controls.Add(this.tabPageChopRules);
            this.chopTab.Location = new System.Drawing.Point(0, 70);
            this.chopTab.Name = "chopTab";
            this.chopTab.SelectedIndex = 0;
            this.chopTab.Size = new System.Drawing.Size(982, 475);
            this.chopTab.TabIndex = 3;
            // 
            // tabPageChopTable
            // 
            this.tabPageChopTable.Controls.Add(this.label1);
            this.tabPageChopTable.Controls.Add(this.chopTableData);
            this.tabPageChopTable.Controls.Add(this.unicodeBlocks);
            this.tabPageChopTable.Location = new System.Drawing.Point(4, 22);
            this.tabPageChopTable.Name = "tabPageChopTable";
            this.tabPageChopTable.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageChopTable.Size = new System.Drawing.Size(974, 449);
            this.tabPageChopTable.TabIndex = 0;
            this.tabPageChopTable.Text = "Table";
            this.tabPageChopTable.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Unicode block:";
            // 
            // chopTableData
            // 
            this.chopTableData.AllowUserToAddRows = false;
            this.chopTableData.AllowUserToDeleteRows = false;
            this.chopTableData.AllowUserToResizeRows = false;
            this.chopTableData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chopTableData.BackgroundColor = System.Drawing.SystemColors.Window;
            this.chopTableData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.chopTableData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.symbolColumn,
            this.classColumn,
            this.opColumn,
            this.valColumn,
            this.hexvalColumn});
            this.chopTableData.Location = new System.Drawing.Point(0, 30);
            this.chopTableData.MultiSelect = false;
            this.chopTableData.Name = "chopTableData";
            this.chopTableData.RowHeadersVisible = false;
            this.chopTableData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.chopTableData.Size = new System.Drawing.Size(974, 419);
            this.chopTableData.TabIndex = 2;
            // 
            // nameColumn
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.nameColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.nameColumn.HeaderText = "Character Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.ReadOnly = true;
            this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.nameColumn.Width = 300;
            // 
            // symbolColumn
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.symbolColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.symbolColumn.HeaderText = "Character";
            this.symbolColumn.Name = "symbolColumn";
            this.symbolColumn.ReadOnly = true;
            this.symbolColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // classColumn
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.classColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.classColumn.HeaderText = "Classification";
            this.classColumn.Name = "classColumn";
            this.classColumn.Width = 150;
            // 
            // opColumn
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.opColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.opColumn.HeaderText = "Operation";
            this.opColumn.Name = "opColumn";
            // 
            // valColumn
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.valColumn.DefaultCellStyle = dataGridViewCellStyle14;
            this.valColumn.HeaderText = "Value";
            this.valColumn.Name = "valColumn";
            this.valColumn.ReadOnly = true;
            this.valColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // hexvalColumn
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.hexvalColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.hexvalColumn.HeaderText = "Hex Value";
            this.hexvalColumn.Name = "hexvalColumn";
            this.hexvalColumn.ReadOnly = true;
            this.hexvalColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // unicodeBlocks
            // 
            this.unicodeBlocks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unicodeBlocks.FormattingEnabled = true;
            this.unicodeBlocks.Location = new System.Drawing.Point(87, 4);
            this.unicodeBlocks.Name = "unicodeBlocks";
            this.unicodeBlocks.Size = new System.Drawing.Size(254, 21);
            this.unicodeBlocks.TabIndex = 1;
            // 
            // tabPageChopRules
            // 
            this.tabPageChopRules.Controls.Add(this.moveChopRuleUp);
            this.tabPageChopRules.Controls.Add(this.moveChopRuleDown);
            this.tabPageChopRules.Controls.Add(this.deleteChopRule);
            this.tabPageChopRules.Controls.Add(this.editChopRule);
            this.tabPageChopRules.Controls.Add(this.addChopRule);
            this.tabPageChopRules.Controls.Add(this.chopRulesData);
            this.tabPageChopRules.Controls.Add(this.deleteChopFlag);
            this.tabPageChopRules.Controls.Add(this.addChopFlag);
            this.tabPageChopRules.Controls.Add(this.chopFlagsData);
            this.tabPageChopRules.Controls.Add(this.label3);
            this.tabPageChopRules.Controls.Add(this.label2);
            this.tabPageChopRules.Location = new System.Drawing.Point(4, 22);
            this.tabPageChopRules.Name = "tabPageChopRules";
            this.tabPageChopRules.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageChopRules.Size = new System.Drawing.Size(974, 449);
            this.tabPageChopRules.TabIndex = 1;
            this.tabPageChopRules.Text = "Rules";
            this.tabPageChopRules.UseVisualStyleBackColor = true;
            // 
            // moveChopRuleUp
            // 
            this.moveChopRuleUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveChopRuleUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.moveChopRuleUp.ImageList = this.buttonImages;
            this.moveChopRuleUp.Location = new System.Drawing.Point(944, 288);
            this.moveChopRuleUp.Name = "moveChopRuleUp";
            this.moveChopRuleUp.Size = new System.Drawing.Size(24, 23);
            this.moveChopRuleUp.TabIndex = 21;
            this.toolTip1.SetToolTip(this.moveChopRuleUp, "Move chop rule up");
            this.moveChopRuleUp.UseVisualStyleBackColor = true;
            this.moveChopRuleUp.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.moveChopRuleUp.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // moveChopRuleDown
            // 
            this.moveChopRuleDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveChopRuleDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.moveChopRuleDown.ImageList = this.buttonImages;
            this.moveChopRuleDown.Location = new System.Drawing.Point(944, 312);
            this.moveChopRuleDown.Name = "moveChopRuleDown";
            this.moveChopRuleDown.Size = new System.Drawing.Size(24, 23);
            this.moveChopRuleDown.TabIndex = 20;
            this.toolTip1.SetToolTip(this.moveChopRuleDown, "Move chop rule down");
            this.moveChopRuleDown.UseVisualStyleBackColor = true;
            this.moveChopRuleDown.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.moveChopRuleDown.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // deleteChopRule
            // 
            this.deleteChopRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteChopRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteChopRule.ImageList = this.buttonImages;
            this.deleteChopRule.Location = new System.Drawing.Point(944, 249);
            this.deleteChopRule.Name = "deleteChopRule";
            this.deleteChopRule.Size = new System.Drawing.Size(24, 23);
            this.deleteChopRule.TabIndex = 19;
            this.toolTip1.SetToolTip(this.deleteChopRule, "Remove chop rule");
            this.deleteChopRule.UseVisualStyleBackColor = true;
            this.deleteChopRule.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.deleteChopRule.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // editChopRule
            // 
            this.editChopRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editChopRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.editChopRule.ImageList = this.buttonImages;
            this.editChopRule.Location = new System.Drawing.Point(944, 225);
            this.editChopRule.Name = "editChopRule";
            this.editChopRule.Size = new System.Drawing.Size(24, 23);
            this.editChopRule.TabIndex = 18;
            this.toolTip1.SetToolTip(this.editChopRule, "Edit chop rule");
            this.editChopRule.UseVisualStyleBackColor = true;
            this.editChopRule.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.editChopRule.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // addChopRule
            // 
            this.addChopRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addChopRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addChopRule.ImageList = this.buttonImages;
            this.addChopRule.Location = new System.Drawing.Point(944, 201);
            this.addChopRule.Name = "addChopRule";
            this.addChopRule.Size = new System.Drawing.Size(24, 23);
            this.addChopRule.TabIndex = 17;
            this.toolTip1.SetToolTip(this.addChopRule, "Add chop rule");
            this.addChopRule.UseVisualStyleBackColor = true;
            this.addChopRule.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.addChopRule.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // chopRulesData
            // 
            this.chopRulesData.AllowUserToAddRows = false;
            this.chopRulesData.AllowUserToDeleteRows = false;
            this.chopRulesData.AllowUserToResizeRows = false;
            this.chopRulesData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chopRulesData.BackgroundColor = System.Drawing.SystemColors.Window;
            this.chopRulesData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.chopRulesData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2,
            this.ruleRegexColumn,
            this.ruleVocabColumn,
            this.ruleCategoryColumn,
            this.rulePrereqColumn,
            this.ruleOutputFlagsColumn,
            this.ruleChopModeColumn,
            this.ruleNotesColumn});
            this.chopRulesData.Location = new System.Drawing.Point(9, 201);
            this.chopRulesData.MultiSelect = false;
            this.chopRulesData.Name = "chopRulesData";
            this.chopRulesData.RowHeadersVisible = false;
            this.chopRulesData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.chopRulesData.Size = new System.Drawing.Size(929, 238);
            this.chopRulesData.TabIndex = 6;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ruleMethodColumn";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewTextBoxColumn2.HeaderText = "Method";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 128;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 50;
            // 
            // ruleRegexColumn
            // 
            this.ruleRegexColumn.DataPropertyName = "ruleRegexColumn";
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ruleRegexColumn.DefaultCellStyle = dataGridViewCellStyle17;
            this.ruleRegexColumn.HeaderText = "Regular Expression";
            this.ruleRegexColumn.Name = "ruleRegexColumn";
            this.ruleRegexColumn.ReadOnly = true;
            this.ruleRegexColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ruleRegexColumn.Width = 110;
            // 
            // ruleVocabColumn
            // 
            this.ruleVocabColumn.DataPropertyName = "ruleVocabColumn";
            this.ruleVocabColumn.HeaderText = "Vocabulary";
            this.ruleVocabColumn.Name = "ruleVocabColumn";
            this.ruleVocabColumn.ReadOnly = true;
            this.ruleVocabColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ruleCategoryColumn
            // 
            this.ruleCategoryColumn.DataPropertyName = "ruleCategoryColumn";
            this.ruleCategoryColumn.HeaderText = "Category";
            this.ruleCategoryColumn.Name = "ruleCategoryColumn";
            this.ruleCategoryColumn.ReadOnly = true;
            this.ruleCategoryColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ruleCategoryColumn.Width = 70;
            // 
            // rulePrereqColumn
            // 
            this.rulePrereqColumn.DataPropertyName = "rulePrereqColumn";
            this.rulePrereqColumn.HeaderText = "Prerequisite Condition";
            this.rulePrereqColumn.Name = "rulePrereqColumn";
            this.rulePrereqColumn.ReadOnly = true;
            this.rulePrereqColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rulePrereqColumn.Width = 120;
            // 
            // ruleOutputFlagsColumn
            // 
            this.ruleOutputFlagsColumn.DataPropertyName = "ruleOutputFlagsColumn";
            this.ruleOutputFlagsColumn.HeaderText = "Output Flags";
            this.ruleOutputFlagsColumn.Name = "ruleOutputFlagsColumn";
            this.ruleOutputFlagsColumn.ReadOnly = true;
            this.ruleOutputFlagsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ruleChopModeColumn
            // 
            this.ruleChopModeColumn.DataPropertyName = "ruleChopModeColumn";
            this.ruleChopModeColumn.HeaderText = "Chop Mode";
            this.ruleChopModeColumn.Name = "ruleChopModeColumn";
            this.ruleChopModeColumn.ReadOnly = true;
            this.ruleChopModeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ruleChopModeColumn.Width = 70;
            // 
            // ruleNotesColumn
            // 
            this.ruleNotesColumn.DataPropertyName = "ruleNotesColumn";
            this.ruleNotesColumn.HeaderText = "Notes";
            this.ruleNotesColumn.Name = "ruleNotesColumn";
            this.ruleNotesColumn.ReadOnly = true;
            this.ruleNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ruleNotesColumn.Width = 200;
            // 
            // deleteChopFlag
            // 
            this.deleteChopFlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteChopFlag.ImageList = this.buttonImages;
            this.deleteChopFlag.Location = new System.Drawing.Point(318, 48);
            this.deleteChopFlag.Name = "deleteChopFlag";
            this.deleteChopFlag.Size = new System.Drawing.Size(24, 23);
            this.deleteChopFlag.TabIndex = 5;
            this.toolTip1.SetToolTip(this.deleteChopFlag, "Remove flag");
            this.deleteChopFlag.UseVisualStyleBackColor = true;
            this.deleteChopFlag.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.deleteChopFlag.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // addChopFlag
            // 
            this.addChopFlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addChopFlag.ImageList = this.buttonImages;
            this.addChopFlag.Location = new System.Drawing.Point(318, 24);
            this.addChopFlag.Name = "addChopFlag";
            this.addChopFlag.Size = new System.Drawing.Size(24, 23);
            this.addChopFlag.TabIndex = 4;
            this.toolTip1.SetToolTip(this.addChopFlag, "Add flag");
            this.addChopFlag.UseVisualStyleBackColor = true;
            this.addChopFlag.MouseLeave += new System.EventHandler(this.menuItem_MouseLeave);
            this.addChopFlag.MouseHover += new System.EventHandler(this.menuItem_MouseHover);
            // 
            // chopFlagsData
            // 
            this.chopFlagsData.AllowUserToAddRows = false;
            this.chopFlagsData.AllowUserToDeleteRows = false;
            this.chopFlagsData.AllowUserToResizeRows = false;
            this.chopFlagsData.BackgroundColor = System.Drawing.SystemColors.Window;
            this.chopFlagsData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.chopFlagsData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.chopFlagsData.Location = new System.Drawing.Point(9, 24);
            this.chopFlagsData.MultiSelect = false;
            this.chopFlagsData.Name = "chopFlagsData";
            this.chopFlagsData.RowHeadersVisible = false;
            this.chopFlagsData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.chopFlagsData.Size = new System.Drawing.Size(303, 142);
            this.chopFlagsData.TabIndex = 3;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "flagNameColumn";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle18;
            this.dataGridViewTextBoxColumn1.HeaderText = "Flag Name";
            this.dataGridViewTextBoxColumn1.MaxInputLength = 128;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 185);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Rules";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Initial Flags";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.textBoxChopper);
            this.panel6.Controls.Add(this.buttonSaveChopper);
            this.panel6.Controls.Add(this.buttonChangeChopper);
            this.panel6.Controls.Add(this.label11);
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(845, 64);
            this.panel6.TabIndex = 8;
            // 
            // textBoxChopper
            // 
            this.textBoxChopper.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxChopper.Location = new System.Drawing.Point(6, 24);
            this.textBoxChopper.Name = "textBoxChopper";
            this.textBoxChopper.ReadOnly = true;
            this.textBoxChopper.Size = new System.Drawing.Size(532, 20);
            this.textBoxChopper.TabIndex = 6;
            // 
            // buttonSaveChopper
            // 
            this.buttonSaveChopper.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSaveChopper.Location = new System.Drawing.Point(567, 21);
            this.buttonSaveChopper.Name = "buttonSaveChopper";
            this.buttonSaveChopper.Size = new System.Drawing.Size(24, 23);
            this.buttonSaveChopper.TabIndex = 3;
            this.toolTip1.SetToolTip(this.buttonSaveChopper, "Save chopper file");
            this.buttonSaveChopper.UseVisualStyleBackColor = true;
            // 
            // buttonChangeChopper
            // 
            this.buttonChangeChopper.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonChangeChopper.Location = new System.Drawing.Point(543, 21);
            this.buttonChangeChopper.Name = "buttonChangeChopper";
            this.buttonChangeChopper.Size = new System.Drawing.Size(24, 23);
            this.buttonChangeChopper.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonChangeChopper, "Choose different chopper");
            this.buttonChangeChopper.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(132, 13);
            this.label11.TabIndex = 5;
            this.label11.Text = "Chopper used in definition:";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.elementListView);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(982, 545);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Element Analysis";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // elementListView
            // 
            this.elementListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.elementListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12});
            this.elementListView.FullRowSelect = true;
            this.elementListView.HideSelection = false;
            this.elementListView.Location = new System.Drawing.Point(3, 3);
            this.elementListView.Name = "elementListView";
            this.elementListView.Size = new System.Drawing.Size(976, 542);
            this.elementListView.TabIndex = 0;
            this.elementListView.UseCompatibleStateImageBehavior = false;
            this.elementListView.View = System.Windows.Forms.View.Details;
            this.elementListView.VirtualMode = true;
            this.elementListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.elementListView_MouseClick);
            this.elementListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.elementListView_ColumnClick);
            this.elementListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.elementListView_RetrieveVirtualItem);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Word";
            this.columnHeader10.Width = 220;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Frequency";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 100;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Categories";
            this.columnHeader12.Width = 200;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(982, 545);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Categorization and Rule Building";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.dataCatListView);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.categoryGrid);
            this.splitContainer3.Size = new System.Drawing.Size(976, 539);
            this.splitContainer3.SplitterDistance = 337;
            this.splitContainer3.TabIndex = 1;
            // 
            // dataCatListView
            // 
            this.dataCatListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataCatListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.dataCatListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataCatListView.FullRowSelect = true;
            this.dataCatListView.HideSelection = false;
            this.dataCatListView.Location = new System.Drawing.Point(0, 0);
            this.dataCatListView.MultiSelect = false;
            this.dataCatListView.Name = "dataCatListView";
            this.dataCatListView.Size = new System.Drawing.Size(974, 335);
            this.dataCatListView.TabIndex = 0;
            this.dataCatListView.UseCompatibleStateImageBehavior = false;
            this.dataCatListView.View = System.Windows.Forms.View.Details;
            this.dataCatListView.VirtualMode = true;
            this.dataCatListView.SelectedIndexChanged += new System.EventHandler(this.dataCatListView_SelectedIndexChanged);
            this.dataCatListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.dataCatListView_ColumnClick);
            this.dataCatListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.dataCatListView_RetrieveVirtualItem);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Data Value";
            this.columnHeader1.Width = 350;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Word Count";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 100;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Categorized Words";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 120;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Categorization Status";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 130;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Root Category Rule";
            this.columnHeader9.Width = 200;
            // 
            // categoryGrid
            // 
            this.categoryGrid.AllowUserToAddRows = false;
            this.categoryGrid.AllowUserToDeleteRows = false;
            this.categoryGrid.AllowUserToResizeRows = false;
            this.categoryGrid.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.categoryGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.categoryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.categoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoryGrid.Location = new System.Drawing.Point(0, 0);
            this.categoryGrid.Name = "categoryGrid";
            this.categoryGrid.RowHeadersVisible = false;
            this.categoryGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.categoryGrid.Size = new System.Drawing.Size(974, 196);
            this.categoryGrid.TabIndex = 0;
            this.categoryGrid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.categoryGrid_CellMouseClick);
            this.categoryGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.categoryGrid_CellPainting);
            // 
            // parseToolTab
            // 
            this.parseToolTab.Controls.Add(this.tabPage1);
            this.parseToolTab.Controls.Add(this.tabPage5);
            this.parseToolTab.Controls.Add(this.tabPage2);
            this.parseToolTab.Controls.Add(this.tabPage6);
            this.parseToolTab.Controls.Add(this.tabPage3);
            this.parseToolTab.Controls.Add(this.tabPage4);
            this.parseToolTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parseToolTab.Location = new System.Drawing.Point(0, 49);
            this.parseToolTab.Name = "parseToolTab";
            this.parseToolTab.SelectedIndex = 0;
            this.parseToolTab.Size = new System.Drawing.Size(990, 571);
            this.parseToolTab.TabIndex = 0;
            this.parseToolTab.Selected += new System.Windows.Forms.TabControlEventHandler(this.parseToolTab_Selected);
            // 
            // ParseToolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(990, 645);
            this.Controls.Add(this.parseToolTab);
            this.Controls.Add(this.parseToolStatusStrip);
            this.Controls.Add(this.parseToolToolStrip);
            this.Controls.Add(this.parseToolMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.parseToolMenuStrip;
            this.Name = "ParseToolForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Parse Definition Quick Editor";
            this.Load += new System.EventHandler(this.ParseToolForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParseToolForm_FormClosing);
            this.parseToolToolStrip.ResumeLayout(false);
            this.parseToolToolStrip.PerformLayout();
            this.parseToolMenuStrip.ResumeLayout(false);
            this.parseToolMenuStrip.PerformLayout();
            this.parseToolStatusStrip.ResumeLayout(false);
            this.parseToolStatusStrip.PerformLayout();
            this.categoryContextMenu.ResumeLayout(false);
            this.wordContextMenu.ResumeLayout(false);
            this.elementContextMenu.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.propertiesGroup.ResumeLayout(false);
            this.propertiesGroup.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.chopTab.ResumeLayout(false);
            this.tabPageChopTable.ResumeLayout(false);
            this.tabPageChopTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chopTableData)).EndInit();
            this.tabPageChopRules.ResumeLayout(false);
            this.tabPageChopRules.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chopRulesData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chopFlagsData)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryGrid)).EndInit();
            this.parseToolTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
