using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
#if UNUSED_SECOND_COPY // ConditionInfo stands twice: the code uses the copy in PriorityInfo.cs (ColumnName, ComparisonType, ...); this one stays out of the build.
	/// <summary>
	/// One filter condition; the form keeps separate lists for the data and element filters.
	/// </summary>
	class ConditionInfo
	{
		public string Disposition;
		public int OpenParen;
		public string FieldName;
		public string Operator;
		public string Value;
		public int CloseParen;
		public string AndOrOp;
	}

#endif

	public partial class ParseToolForm : System.Windows.Forms.Form
	{
#if UNUSED_SECOND_COPY // WordFreqInfo and DataInfo stand twice: the code uses the copies in ParseToolForm.Types.cs (Word/Count/Category, OrigData/Words, ...); these stay out of the build.
		class WordFreqInfo
		{
			public int ID;
			public string Word;
			public string Category;
			public int frequency;
		}

		/// <summary>
		/// Offsets into data for one entry; the begin and end meaning comes from the code that
		/// fills the list.
		/// </summary>
		class DataInfo
		{
			public int ID;
			public int beginOffset;
			public int endOffset;
		}

#endif

		private const string SECTION_QKB	= "QKB";
		private const string KEY_QKBLIST	= "QKBLIST";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip parseToolToolStrip;
		private System.Windows.Forms.MenuStrip parseToolMenuStrip;
		private System.Windows.Forms.StatusStrip parseToolStatusStrip;
		private System.Windows.Forms.ToolStripButton newProjectToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newProjectMenuItem;
		private System.Windows.Forms.ToolStripSeparator fileMenuSep1;
		private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
		private System.Windows.Forms.ImageList grammarImages;
		private System.Windows.Forms.ToolStripButton openProjectToolStripButton;
		private System.Windows.Forms.ToolStripButton saveProjectToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem searchMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		private System.Windows.Forms.ContextMenuStrip categoryContextMenu;
		private System.Windows.Forms.ToolStripMenuItem assignCatMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setLocaleMenuItem;
		private System.Windows.Forms.ToolStripButton growFontToolStripButton;
		private System.Windows.Forms.ToolStripButton shrinkFontToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem createDerivedMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addCatMenuItem;
		private System.Windows.Forms.ContextMenuStrip wordContextMenu;
		private System.Windows.Forms.ToolStripMenuItem adjChopMenuItem;
		private ParseProject parseProj;
		private System.Windows.Forms.ToolStripMenuItem addDerivedCatMenuItem;
		private System.Windows.Forms.ContextMenuStrip elementContextMenu;
		private FendeVel.Platform.BlueFusionEdit blueFusionHelper;
		private FendeVel.Platform.ArchitectEngine archEngine; 
		private System.Windows.Forms.ToolStripMenuItem searchFindMenuItem;
		private System.Windows.Forms.ToolStripMenuItem searchFindNextMenuItem;
		private System.Windows.Forms.ToolStripMenuItem searchGoToMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem saveProjectMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveProjectAsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openProjectMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem grammarEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem grammarAddCategoryMenuItem;
		private System.Windows.Forms.ToolStripMenuItem grammarChangeCatAbbrevMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem grammarAddRuleMenuItem;
		private System.Windows.Forms.ToolStripMenuItem grammarDeleteSelItemMenuItem;
		private System.Windows.Forms.ImageList buttonImages;
		private System.Windows.Forms.ToolStripMenuItem vocabEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vocabFilterListMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem vocabAddWordMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vocabDeleteWordMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vocabRenameWordMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpTopicsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpAboutMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dataEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dataFilterListMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dataCancelFilterMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel currentStatusStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel filterIconStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel itemCountStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel localeStatusLabel;
		private System.Windows.Forms.ToolStripMenuItem regexlibEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem regexlibAddExpressionMenuItem;
		private System.Windows.Forms.ToolStripMenuItem regexlibEditExpressionMenuItem;
		private System.Windows.Forms.ToolStripMenuItem regexlibDeleteExpressionMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeCategoryMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem deriveRootCategoryMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeRuleMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem removeRootRuleMenuItem;
		private System.Windows.Forms.ToolStripMenuItem assignElementCatMenuItem;
		private System.Windows.Forms.ToolStripMenuItem unassignElementCatMenuItem;
		private System.Windows.Forms.ToolStripMenuItem createCatMenuItem;
		private System.Windows.Forms.ToolStripMenuItem elementCatMenuItem;
		private System.Windows.Forms.ToolStripButton refreshParseToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem refreshParseResultsMenuItem;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ListView wordList;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button delWordCat;
		private System.Windows.Forms.Button editWordCat;
		private System.Windows.Forms.Button addWordCat;
		private System.Windows.Forms.ListView wordCatList;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox wordText;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.ListView listViewVocabs;
		private System.Windows.Forms.ColumnHeader columnHeaderVocab;
		private System.Windows.Forms.ColumnHeader columnHeaderStop;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ListView listViewRegexlibs;
		private System.Windows.Forms.ColumnHeader columnHeaderRegexlib;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListView regexList;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabControl chopTab;
		private System.Windows.Forms.TabPage tabPageChopTable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView chopTableData;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn symbolColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn classColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn opColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn hexvalColumn;
		private System.Windows.Forms.ComboBox unicodeBlocks;
		private System.Windows.Forms.TabPage tabPageChopRules;
		private System.Windows.Forms.Button moveChopRuleUp;
		private System.Windows.Forms.Button moveChopRuleDown;
		private System.Windows.Forms.Button deleteChopRule;
		private System.Windows.Forms.Button editChopRule;
		private System.Windows.Forms.Button addChopRule;
		private System.Windows.Forms.DataGridView chopRulesData;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn ruleRegexColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ruleVocabColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ruleCategoryColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn rulePrereqColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ruleOutputFlagsColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ruleChopModeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ruleNotesColumn;
		private System.Windows.Forms.Button deleteChopFlag;
		private System.Windows.Forms.Button addChopFlag;
		private System.Windows.Forms.DataGridView chopFlagsData;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.ListView elementListView;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.ListView dataCatListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.DataGridView categoryGrid;
		private System.Windows.Forms.TabControl parseToolTab;
		public System.Windows.Forms.Button buttonDownRgx;
		public System.Windows.Forms.Button buttonUpRgx;
		public System.Windows.Forms.Button buttonDeleteRgx;
		public System.Windows.Forms.Button buttonAddRgx;
		public System.Windows.Forms.Button buttonSaveRgx;
		public System.Windows.Forms.Button buttonDeleteVocab;
		public System.Windows.Forms.Button buttonAddVocab;
		public System.Windows.Forms.Button buttonSaveVocab;
		public System.Windows.Forms.Button buttonDownVocab;
		public System.Windows.Forms.Button buttonUpVocab;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView grammarRulesView;
		private System.Windows.Forms.GroupBox propertiesGroup;
		private System.Windows.Forms.Button moveCategoryDown;
		private System.Windows.Forms.Button moveCategoryUp;
		private System.Windows.Forms.Button delCategory;
		private System.Windows.Forms.Button editCategory;
		private System.Windows.Forms.Button addCategory;
		private System.Windows.Forms.ListView ruleCatList;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ComboBox priorityDropList;
		private System.Windows.Forms.Label priorityLabel;
		private System.Windows.Forms.RadioButton typeOpt2;
		private System.Windows.Forms.RadioButton typeOpt1;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox abbrevText;
		private System.Windows.Forms.Label abbrevLabel;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		public System.Windows.Forms.Button buttonSaveChopper;
		public System.Windows.Forms.Button buttonChangeChopper;
		public System.Windows.Forms.Button buttonSaveGrammar;
		public System.Windows.Forms.Button buttonChangeGrammar;
		public System.Windows.Forms.Button buttonChangeVocab;
		public System.Windows.Forms.Button buttonChangeRgx;
		public System.Windows.Forms.TextBox textBoxGrammar;
		public System.Windows.Forms.TextBox textBoxChopper;
		private System.Windows.Forms.ToolStripMenuItem chopEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem disableChopTableToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem disableChopRulesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem optionsImpSepMenuItem;

		/// <summary>
		/// These indices must match the order used in the constructor's image loop, since buttons
		/// refer to images by position.
		/// </summary>
		private const int buttonImagesCount = 6;
		private const int buttonImageIndexAdd = 0;
		private const int buttonImageIndexEdit = 1;
		private const int buttonImageIndexDelete = 2;
		private const int buttonImageIndexUp = 3;
		private const int buttonImageIndexDown = 4;
		private const int buttonImageIndexSaveProj = 5;

		private string findStringDC = "";
		private bool matchCaseDC = false;
		private bool matchWholeDC = false;
		private bool searchFromTopDC = false;

		private string findStringEA = "";
		private bool matchWholeEA = false;
		private bool searchFromTopEA = false;

		private string mainDerivedCat = "";

		private List<DataInfo> dataCatList = new List<DataInfo>();

		private List<WordFreqInfo> elementList = new List<WordFreqInfo>();

		private List<int> dataFilterIndices = new List<int>();
		private List<int> elementFilterIndices = new List<int>();
		private List<ConditionInfo> dataFilterConditions = new List<ConditionInfo>();
		private List<ConditionInfo> elementFilterConditions = new List<ConditionInfo>();

		private List<string> currLocales = new List<string>();
		private string qkbPath = "";
		public string QkbPath
		{
			get { return qkbPath; }
		}

		// Constructor of main form
		public ParseToolForm()
		{
			InitializeComponent();

			// Each strip gets its own renderer built on the same colour table, so the menus,
			// toolbar and context menus share one look.
			parseToolMenuStrip.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());
			parseToolToolStrip.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());
			categoryContextMenu.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());
			wordContextMenu.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());
			elementContextMenu.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());

			// The loop and the switch add images in index order, so each image's position in
			// buttonImages matches the buttonImageIndex constants. buttonImagesCount must equal
			// the number of cases.
			for (int i = 0; i < buttonImagesCount; i++)
			{
				switch (i)
				{
					case buttonImageIndexAdd:
						buttonImages.Images.Add(ParseTool.Properties.Resources.add);
						break;
					case buttonImageIndexEdit:
						buttonImages.Images.Add(ParseTool.Properties.Resources.edit);
						break;
					case buttonImageIndexDelete:
						buttonImages.Images.Add(ParseTool.Properties.Resources.delete);
						break;
					case buttonImageIndexUp:
						buttonImages.Images.Add(ParseTool.Properties.Resources.up);
						break;
					case buttonImageIndexDown:
						buttonImages.Images.Add(ParseTool.Properties.Resources.down);
						break;
					case buttonImageIndexSaveProj:
						buttonImages.Images.Add(ParseTool.Properties.Resources.saveproj);
						break;
					default:
						break;
				}
			}

			// Magenta pixels in the button images are drawn as transparent.
			buttonImages.TransparentColor = Color.Magenta;

			// Every list and library button starts disabled; the Set...ButtonState methods enable
			// them once content is loaded.
			buttonChangeChopper.ImageList = buttonImages;
			buttonChangeChopper.ImageIndex = buttonImageIndexEdit;
			buttonChangeChopper.Enabled = false;
			buttonSaveChopper.ImageList = buttonImages;
			buttonSaveChopper.ImageIndex = buttonImageIndexSaveProj;
			buttonSaveChopper.Enabled = false;

			buttonAddRgx.ImageList = buttonImages;
			buttonAddRgx.ImageIndex = buttonImageIndexAdd;
			buttonAddRgx.Enabled = false;

			buttonChangeRgx.ImageList = buttonImages;
			buttonChangeRgx.ImageIndex = buttonImageIndexEdit;
			buttonChangeRgx.Enabled = false;

			buttonDeleteRgx.ImageList = buttonImages;
			buttonDeleteRgx.ImageIndex = buttonImageIndexDelete;
			buttonDeleteRgx.Enabled = false;

			buttonUpRgx.ImageList = buttonImages;
			buttonUpRgx.ImageIndex = buttonImageIndexUp;
			buttonUpRgx.Enabled = false;

			buttonDownRgx.ImageList = buttonImages;
			buttonDownRgx.ImageIndex = buttonImageIndexDown;
			buttonDownRgx.Enabled = false;

			buttonSaveRgx.ImageList = buttonImages;
			buttonSaveRgx.ImageIndex = buttonImageIndexSaveProj;
			buttonSaveRgx.Enabled = false;

			buttonChangeGrammar.ImageList = buttonImages;
			buttonChangeGrammar.ImageIndex = buttonImageIndexEdit;
			buttonChangeGrammar.Enabled = false;
			buttonSaveGrammar.ImageList = buttonImages;
			buttonSaveGrammar.ImageIndex = buttonImageIndexSaveProj;
			buttonSaveGrammar.Enabled = false;

			buttonAddVocab.ImageList = buttonImages;
			buttonAddVocab.ImageIndex = buttonImageIndexAdd;
			buttonAddVocab.Enabled = false;

			buttonChangeVocab.ImageList = buttonImages;
			buttonChangeVocab.ImageIndex = buttonImageIndexEdit;
			buttonChangeVocab.Enabled = false;

			buttonDeleteVocab.ImageList = buttonImages;
			buttonDeleteVocab.ImageIndex = buttonImageIndexDelete;
			buttonDeleteVocab.Enabled = false;

			buttonUpVocab.ImageList = buttonImages;
			buttonUpVocab.ImageIndex = buttonImageIndexUp;
			buttonUpVocab.Enabled = false;

			buttonDownVocab.ImageList = buttonImages;
			buttonDownVocab.ImageIndex = buttonImageIndexDown;
			buttonDownVocab.Enabled = false;

			buttonSaveVocab.ImageList = buttonImages;
			buttonSaveVocab.ImageIndex = buttonImageIndexSaveProj;
			buttonSaveVocab.Enabled = false;

			// Runs after the renderers are set, over the menu strip's items only.
			FixMenuItemToolTipFlag(parseToolMenuStrip.Items);
		}

		/// <summary>
		/// Shows unsaved state on a list item by a single trailing '*'. Text that is empty is left
		/// alone. With "Names" and dirty the text becomes "Names*"; clearing dirty gives back
		/// "Names". A second call with the same flag changes nothing.
		/// </summary>
		private void MarkDirty(ListViewItem lvi, bool dirty)
		{
			// Guards the last-character read below, which would throw on empty text.
			if (lvi.Text.Length == 0)
				return;

			// add '*' to the end or take it off, as needed
			char getC = lvi.Text[lvi.Text.Length - 1];
			if (dirty && (getC != '*'))
				lvi.Text += "*";
			else if (!dirty && (getC == '*'))
				lvi.Text = lvi.Text.Remove(lvi.Text.Length - 1);
		}

		/// <summary>
		/// Returns the item text without the dirty marker, e.g. "Names*" gives "Names". Only one
		/// trailing '*' is removed, so a name that itself ends in '*' loses that character too.
		/// </summary>
		public string GetText(ListViewItem lvi)
		{
			if (lvi.Text.Length == 0)
				return "";

			// take '*' off the end if it exists
			if (lvi.Text[lvi.Text.Length - 1] == '*')
				return lvi.Text.Substring(0, lvi.Text.Length - 1);
			return lvi.Text;
		}
		/// <summary>
		/// Sets the text and the dirty marker together. The caller passes the bare name; passing
		/// text that already ends in '*' would give two markers.
		/// </summary>
		public void SetText(ListViewItem lvi, string text, bool dirty)
		{
			if (dirty)
				lvi.Text = text + "*";
			else
				lvi.Text = text;
		}
		/// <summary>
		/// Same rule as the list-item overload: strip one trailing '*' if present; empty text gives
		/// "".
		/// </summary>
		public string GetText(TextBox tb)
		{
			if (tb.Text.Length == 0)
				return "";

			// take '*' off the end if it exists
			if (tb.Text[tb.Text.Length - 1] == '*')
				return tb.Text.Substring(0, tb.Text.Length - 1);
			return tb.Text;
		}
		/// <summary>
		/// Same rule as the list-item overload; pass the bare text, not text already carrying '*'.
		/// </summary>
		public void SetText(TextBox tb, string text, bool dirty)
		{
			if (dirty)
				tb.Text = text + "*";
			else
				tb.Text = text;
		}

		public bool SomethingChanged()
		{
			// The Save Project menu item's enabled state is the only measure of unsaved work used
			// here, so whatever enables it must also mean a real pending change.
			if (saveProjectMenuItem.Enabled == true)
				return true;
			return false;
		}

		public void SetChopperLibButtonState(bool canSave)
		{
			buttonChangeChopper.Enabled = true;
			buttonSaveChopper.Enabled = canSave;
			// Assumes textBoxChopper already holds text; on an empty box, indexing the last
			// character throws. Toggles a single trailing '*' so repeated calls with the same flag
			// leave the text unchanged.
			char getC = textBoxChopper.Text[textBoxChopper.Text.Length - 1];
			if ((getC == '*') && (!canSave))
				textBoxChopper.Text = textBoxChopper.Text.Remove(textBoxChopper.Text.Length - 1);
			else if ((getC != '*') && (canSave))
				textBoxChopper.Text += "*";
			SetMenuAndToolBarState();
		}

		public void SetGrammarLibButtonState(bool canSave)
		{
			buttonChangeGrammar.Enabled = true;
			buttonSaveGrammar.Enabled = canSave;
			// Assumes textBoxGrammar already holds text; on an empty box, indexing the last
			// character throws. Adds or strips one trailing '*' to match canSave, so calling twice
			// has no extra effect.
			char getC = textBoxGrammar.Text[textBoxGrammar.Text.Length - 1];
			if ((getC == '*') && (!canSave))
				textBoxGrammar.Text = textBoxGrammar.Text.Remove(textBoxGrammar.Text.Length - 1);
			else if ((getC != '*') && (canSave))
				textBoxGrammar.Text += "*";
			SetMenuAndToolBarState();
		}

		/// <summary>
		/// Add is always available. With no selection every other regex-library button is off and
		/// the method returns before SetMenuAndToolBarState, so menu and toolbar state is not
		/// refreshed on that path.
		/// </summary>
		public void SetRegexlibsListButtonState(bool canSave)
		{
			buttonAddRgx.Enabled = true;
			if (listViewRegexlibs.SelectedIndices.Count == 0)
			{
				buttonChangeRgx.Enabled = false;
				buttonDeleteRgx.Enabled = false;
				buttonUpRgx.Enabled = false;
				buttonDownRgx.Enabled = false;
				buttonSaveRgx.Enabled = false;
				return;
			}
			else
			{
				// Only the first selected item gets the dirty marker; Up is off at index 0 and
				// Down is off at the last index, so a single-item list disables both.
				MarkDirty(listViewRegexlibs.SelectedItems[0], canSave);
				buttonChangeRgx.Enabled = true;
				buttonDeleteRgx.Enabled = true;
				buttonUpRgx.Enabled = (listViewRegexlibs.SelectedIndices[0] == 0) ? false : true;
				buttonDownRgx.Enabled = (listViewRegexlibs.SelectedIndices[0] == (listViewRegexlibs.Items.Count - 1)) ? false : true;
				buttonSaveRgx.Enabled = canSave;
			}
			SetMenuAndToolBarState();
		}
		/// <summary>
		/// Same layout as the regex-library buttons, with one extra rule: Delete stays off while
		/// the list holds one item or fewer, so the last vocabulary cannot be removed from here.
		/// </summary>
		public void SetVocabsListButtonState(bool canSave)
		{
			buttonAddVocab.Enabled = true;
			if (listViewVocabs.SelectedIndices.Count == 0)
			{
				buttonChangeVocab.Enabled = false;
				buttonDeleteVocab.Enabled = false;
				buttonUpVocab.Enabled = false;
				buttonDownVocab.Enabled = false;
				buttonSaveVocab.Enabled = false;
				// Returns before SetMenuAndToolBarState, as in the regex-library case.
				return;
			}
			else
			{
				MarkDirty(listViewVocabs.SelectedItems[0], canSave);
				buttonChangeVocab.Enabled = true;
				if (listViewVocabs.Items.Count <= 1)
					buttonDeleteVocab.Enabled = false;
				else
					buttonDeleteVocab.Enabled = true;
				buttonUpVocab.Enabled = (listViewVocabs.SelectedIndices[0] == 0) ? false : true;
				buttonDownVocab.Enabled = (listViewVocabs.SelectedIndices[0] == (listViewVocabs.Items.Count - 1)) ? false : true;
				buttonSaveVocab.Enabled = canSave;
			}
			SetMenuAndToolBarState();
		}

		/// <summary>
		/// Every chop-list button needs the chop table file open. Flag Delete needs a selected flag
		/// row; rule Edit, Delete and the move buttons need a selected rule row. rowIsSelected is
		/// reused for the rules grid, so the flag result must be used before it is overwritten.
		/// </summary>
		public void SetChopListButtonState()
		{
			bool fileIsOpen = parseProj.ChopTable.FileIsOpen;
			bool rowIsSelected = ((ChopFlagsGrid.SelectedRows.Count > 0)) ? true : false;
			AddChopFlagButton.Enabled = fileIsOpen;
			DeleteChopFlagButton.Enabled = fileIsOpen && rowIsSelected;
			rowIsSelected = ((ChopRulesGrid.SelectedRows.Count > 0)) ? true : false;
			AddChopRuleButton.Enabled = fileIsOpen;
			EditChopRuleButton.Enabled = fileIsOpen && rowIsSelected;
			DeleteChopRuleButton.Enabled = fileIsOpen && rowIsSelected;

			// Despite its name, noMoveDown is true when the selected rule can move down, i.e. it
			// is not the last row; partialButtonState is true when it is not the first row.
			bool	partialButtonState = false;
			bool	noMoveDown = false;
			if (rowIsSelected)
			{
				// Only the first selected row decides the move buttons; with three rules and row 0
				// selected, Up is off and Down is on.
				if (ChopRulesGrid.SelectedRows[0].Index > 0)
					partialButtonState = true;
				if (ChopRulesGrid.SelectedRows[0].Index < (ChopRulesGrid.Rows.Count - 1))
					noMoveDown = true;
			}
			MoveChopRuleUpButton.Enabled = fileIsOpen && partialButtonState;
			MoveChopRuleDownButton.Enabled = fileIsOpen && noMoveDown;
		}

		/// <summary>
		/// Exact, case-sensitive match against currLocales; an empty list allows no locale.
		/// </summary>
		public bool IsAllowedLocale(string attrVal)
		{
			foreach (string s in currLocales)
			{
				if (attrVal == s)
					return true;
			}
			return false;
		}

		/// <summary>
		/// A checked "disable" option greys out the whole tab. Button states are recomputed only
		/// when chop rules stay enabled, because EnableControl has just set every control on that
		/// tab to the same state and SetChopListButtonState narrows it again.
		/// </summary>
		public void SetEnableStateChopTabs()
		{
			EnableControl(tabPageChopTable, !OptionsDisableChopTable.Checked);
			EnableControl(tabPageChopRules, !OptionsDisableChopRules.Checked);

			if (!OptionsDisableChopRules.Checked)
				SetChopListButtonState();
		}

		/// <summary>
		/// Recurses through all nested controls. Labels keep their colour and enabled state, but
		/// their children are still visited. Disabled controls are drawn in light grey and enabled
		/// ones in black, which overrides any colour set in the designer.
		/// </summary>
		private void EnableControl(Control item, bool value)
		{
			foreach (Control subitem in item.Controls)
			{
				if (!(subitem is Label))
				{
					subitem.ForeColor = (value) ? Color.Black : Color.LightGray;
					subitem.Enabled = value;
				}
				EnableControl(subitem, value);
			}
		}

		/// <summary>
		/// Write-only; the helper is supplied from outside and this form never creates it.
		/// </summary>
		public BlueFusionEdit BlueFusion { set { blueFusionHelper = value; } }
		public ParseProject ParseProj { get { return parseProj; } }
		public System.Windows.Forms.Button AddChopFlagButton { get { return addChopFlag; } }
		public System.Windows.Forms.Button DeleteChopFlagButton { get { return deleteChopFlag; } }
		public System.Windows.Forms.Button AddChopRuleButton { get { return addChopRule; } }
		public System.Windows.Forms.Button EditChopRuleButton { get { return editChopRule; } }
		public System.Windows.Forms.Button DeleteChopRuleButton { get { return deleteChopRule; } }
		public System.Windows.Forms.Button MoveChopRuleUpButton { get { return moveChopRuleUp; } }
		public System.Windows.Forms.Button MoveChopRuleDownButton { get { return moveChopRuleDown; } }
		public System.Windows.Forms.ComboBox UnicodeBlocksCombo { get { return unicodeBlocks; } }
		public System.Windows.Forms.DataGridView ChopTableGrid { get { return chopTableData; } }
		public System.Windows.Forms.DataGridView ChopRulesGrid { get { return chopRulesData; } }
		public System.Windows.Forms.DataGridView ChopFlagsGrid { get { return chopFlagsData; } }
		public System.Windows.Forms.ListView RegexList { get { return regexList; } }
		public System.Windows.Forms.TreeView GrammarRulesView { get { return grammarRulesView; } }
		public System.Windows.Forms.Label AbbrevLabel { get { return abbrevLabel; } }
		public System.Windows.Forms.TextBox AbbrevText { get { return abbrevText; } }
		public System.Windows.Forms.Label NameLabel { get { return nameLabel; } }
		public System.Windows.Forms.TextBox NameText { get { return nameText; } }
		public System.Windows.Forms.Label TypeLabel { get { return typeLabel; } }
		public System.Windows.Forms.RadioButton TypeOpt1 { get { return typeOpt1; } }
		public System.Windows.Forms.RadioButton TypeOpt2 { get { return typeOpt2; } }
		public System.Windows.Forms.Label PriorityLabel { get { return priorityLabel; } }
		public System.Windows.Forms.ComboBox PriorityDropList { get { return priorityDropList; } }
		public System.Windows.Forms.ListView RuleCatList { get { return ruleCatList; } }
		public System.Windows.Forms.Button AddCategory { get { return addCategory; } }
		public System.Windows.Forms.Button EditCategory { get { return editCategory; } }
		public System.Windows.Forms.Button DeleteCategory { get { return delCategory; } }
		public System.Windows.Forms.Button MoveCategoryUp { get { return moveCategoryUp; } }
		public System.Windows.Forms.Button MoveCategoryDown { get { return moveCategoryDown; } }
		public System.Windows.Forms.GroupBox PropertiesGroup { get { return propertiesGroup; } }
		public System.Windows.Forms.TextBox WordText { get { return wordText; } }
		public System.Windows.Forms.ListView WordList { get { return wordList; } }
		public System.Windows.Forms.ListView WordCatList { get { return wordCatList; } }
		public System.Windows.Forms.Button AddWordCat { get { return addWordCat; } }
		public System.Windows.Forms.Button EditWordCat { get { return editWordCat; } }
		public System.Windows.Forms.Button DelWordCat { get { return delWordCat; } }
		public System.Windows.Forms.ToolStripMenuItem OptionsImpSep { get { return optionsImpSepMenuItem; } }
		public System.Windows.Forms.ToolStripMenuItem OptionsDisableChopRules { get { return disableChopRulesToolStripMenuItem; } }
		public System.Windows.Forms.ToolStripMenuItem OptionsDisableChopTable { get { return disableChopTableToolStripMenuItem; } }
		public System.Windows.Forms.ToolStripButton GrowFont { get { return growFontToolStripButton; } }
		public System.Windows.Forms.ToolStripButton ShrinkFont { get { return shrinkFontToolStripButton; } }
	}
}
