/*
 * Hosts a WPF entry dialog in which the user edits an entry's data, standard and comments, with
 * type-ahead completion in both text boxes. It also defines two presenters, one for editing and
 * one for adding, that put the control in an AbstractDialogPresenter. A presenter passes its
 * EntryMakerItem to the view's Model setter, which binds the control and builds the standards
 * list; the view and presenter then share that one item. The view writes the chosen standard into
 * it, and the presenter reads Data and Standard from it when OK is pressed.
 * IsNeedDisplayChangeOther must be set before SchemeEntryMakerItem, because the checkbox
 * visibility is applied only inside the Model setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.Views.EntryDialogView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// EntryDialogView.xaml 的交互逻辑
    /// </summary>
    public partial class EntryDialogView : UserControl, IEntryDialogView
    {
        /// <summary>
        /// Items shown in lbStandards, which binds to this control rather than to the model. Model
        /// rebuilds the list in full, and each key-up in the standard box refilters it.
        /// </summary>
        public ObservableCollection<VisibleText> standardsForBinding { get; set; }

        // 是否正在编辑条目
        bool isMultiEdit = false;

        // 是否需要显示change others
        bool isNeedDisplayChangeOther = false;

        // 本次操作的Entry对象，因为是引用，编辑时被修改即为编辑后的对象了
        EntryMakerItem entryMakerItem;

        // 构造方法
        public EntryDialogView()
        {
            InitializeComponent();

            // Selection in the list and Tab in the standard box both write back into
            // entryMakerItem.Standard; the key-up handlers drive completion.
            lbStandards.Loaded += LBStandards_Loaded;
            txtStandard.GotFocus += OnStandardGotFocus;
            txtStandard.KeyUp += OnStandardKeyUp;

            txtData.KeyUp += OnDataKeyUp;

            txtStandard.KeyDown += OnStandardKeyDown;
            lbStandards.SelectionChanged += OnStandardSelectionChanged;

            standardsForBinding = new ObservableCollection<VisibleText>();
        }

        /// <summary>
        /// When the list first loads, preselects the item whose text equals the standard box
        /// exactly (case-sensitive). If several match, the last one stays selected.
        /// </summary>
        private void LBStandards_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtStandard.Text))
                foreach (VisibleText standard in lbStandards.Items)
                {
                    if (standard.Text == txtStandard.Text)
                    {
                        lbStandards.SelectedItem = standard;
                    }
                }
        }

        /// <summary>
        /// Moves keyboard focus to the first visible list item. Each item is scrolled into view
        /// first so that ContainerFromItem can return a realized ListBoxItem.
        /// </summary>
        private void FocusFirstStandard()
        {
            lbStandards.Focus();

            ListBoxItem item = null;
            for (int i = 0; i < lbStandards.Items.Count; i++)
            {
                lbStandards.ScrollIntoView(lbStandards.Items[i]);
                item = lbStandards.ItemContainerGenerator.ContainerFromItem(
                                    lbStandards.Items[i]) as ListBoxItem;
                string text = item.Content.ToString();

                if (item.Visibility == Visibility.Visible)
                {
                    // Resetting to -1 before i forces SelectionChanged even when i was already
                    // selected, so Standard is written again.
                    lbStandards.SelectedIndex = -1;
                    lbStandards.SelectedIndex = i;
                    item.Focus();
                    break;
                }
            }
        }
        
        // implementing IEntryDialogView interface
        public object Model
        {
            // The value must be an EntryMakerItem, or the cast throws. The change-other checkbox
            // takes its visibility from isNeedDisplayChangeOther as it is now, so later changes to
            // that flag do not show or hide it.
            set
            {
                this.DataContext = value;
                this.entryMakerItem = (EntryMakerItem)value;
                this.GenerateList("");

                // Rebinds the list to this control so its items come from standardsForBinding
                // rather than from the model.
                this.lbStandards.DataContext = this;

                if (this.isNeedDisplayChangeOther)
                    this.cbChangeOther.Visibility = Visibility.Visible;
                else
                    this.cbChangeOther.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies each standard's text into a new VisibleText, so the list holds copies separate
        /// from entryMakerItem.Standards.
        /// </summary>
        private void GenerateList(string filter)
        {
            this.standardsForBinding.Clear();
            for (int i = 0; i < this.entryMakerItem.Standards.Count; i++)
            {
                    this.standardsForBinding.Add(
                    new VisibleText(this.entryMakerItem.Standards[i].Text));
            }
        }

        // 设置是否在编辑
        public bool IsMultiEdit
        {
            get { return this.isMultiEdit; }
            set {
                this.isMultiEdit = value;

                // Only hides the data row and comments; setting the flag back to false does not
                // show them again.
                if (isMultiEdit)
                {
                    this.lblData.Visibility = Visibility.Collapsed;
                    this.txtData.Visibility = Visibility.Collapsed;
                    this.expComments.Visibility = Visibility.Collapsed;
                }
            }
        }

        // 判断使用者是否用选择change others
        public bool IsChangeOthers
        {
            get
            {
                // A disabled checkbox reports false whatever its check state.
                if (!this.cbChangeOther.IsEnabled)
                    return false;
                return (bool)this.cbChangeOther.IsChecked;
            }
        }

        public bool IsNeedDisplayChangeOther
        {
            get { return this.isNeedDisplayChangeOther; }
            set { this.isNeedDisplayChangeOther = value; }
        }

        // implementing IEntryDialogView interface method
        public void FocusDefalutElement()
        {
            this.txtData.Focus();
        }


        /// <summary>
        /// Selecting all means the first keystroke replaces the whole standard.
        /// </summary>
        void OnStandardGotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }


        /// <summary>
        /// Completion for the standard box. Down arrow jumps into the list, while Tab and Shift are
        /// ignored so moving focus does not refilter.
        /// </summary>
        void OnStandardKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                this.FocusFirstStandard();
                return;
            }

            if (e.Key != Key.Tab && e.Key != Key.LeftShift && e.Key != Key.RightShift)
            {
                bool flag = false;
                string addedString = "";
                string curString = this.txtStandard.Text;
                // A selection is taken to be the suggested suffix, so only the text before it
                // counts as typed. Example: "Abcd" with "cd" selected gives curString "Ab".
                if (this.txtStandard.SelectionLength > 0)
                {
                    curString = curString.Substring(0, this.txtStandard.SelectionStart);
                }

                string standardText = "";
                string lastEnter = this.entryMakerItem.LastEnteredValue2;
                // The last entered value takes priority: if it starts with what was typed
                // (case-sensitive), its remainder becomes the suggestion, and setting flag stops
                // any standard from replacing it.
                if (!string.IsNullOrEmpty(lastEnter) && curString != "" && lastEnter.StartsWith(curString) && !flag)
                {
                    addedString = lastEnter.Substring(curString.Length);
                    flag = true;
                }

                int matchLine = -1;
                // Filters by case-insensitive containment, so an empty box lists every standard.
                this.standardsForBinding.Clear();
                for (int i = 0; i < this.entryMakerItem.Standards.Count; i++)
                {
                    standardText = this.entryMakerItem.Standards[i].Text;
                    if (standardText.ToLower().Contains(curString.ToLower()))
                    {
                        this.standardsForBinding.Add(new VisibleText(standardText));
                    }
                    // The first standard that starts with the typed text supplies the suggestion.
                    // A case-sensitive prefix match also passes the containment test above, so it
                    // has just been added and its index is Count - 1. When the last entered value
                    // already set flag, matchLine stays -1 and the list does not scroll.
                    if (curString != "" && standardText.StartsWith(curString) && !flag)
                    {
                        addedString = standardText.Substring(curString.Length);
                        flag = true;
                        matchLine = standardsForBinding.Count - 1;
                    }
                }

                if (-1 != matchLine)
                {
                    // Scrolls to the bottom now, then back up to the match once layout has run at
                    // Loaded priority. Approaching from below leaves the match near the top of the
                    // view.
                    this.lbStandards.ScrollIntoView(standardsForBinding[standardsForBinding.Count - 1]);
                    ScorllDelegate scorll = () => { 
                        this.lbStandards.ScrollIntoView(standardsForBinding[matchLine]); 
                    };

                    this.lbStandards.Dispatcher.BeginInvoke(scorll,
                    System.Windows.Threading.DispatcherPriority.Loaded);                
                }
                
                // The suggestion is appended only after character keys. Backspace or Delete would
                // otherwise re-add the removed text at once.
                if(IsInputKey(e))
                {
                    if (flag)
                    {
                        // Appends the remainder and selects it, so the next keystroke overwrites
                        // it. Example: typed "Ab", standard "Abcd" gives text "Abcd" with
                        // characters 2–3 selected.
                        txtStandard.Text += addedString;
                        txtStandard.Select(txtStandard.Text.Length - addedString.Length,
                                                        addedString.Length);
                        txtStandard.SelectionStart = txtStandard.Text.Length - addedString.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Same completion for the data box, matched against the Data of existing entries in
        /// ListPM; the first prefix match in list order wins. No list is filtered here, and only
        /// Tab is skipped.
        /// </summary>
        void OnDataKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Tab)
            {
                bool flag = false;
                string addedString = "";
                string curString = this.txtData.Text;
                if (this.txtData.SelectionLength > 0)
                {
                    curString = curString.Substring(0, this.txtData.SelectionStart);
                }
                string dataText = "";

                foreach (EntryPM ep in this.entryMakerItem.ListPM)
                {
                    dataText = ep.Data;
                    if (curString != "" && dataText.StartsWith(curString) && !flag)
                    {
                        addedString = dataText.Substring(curString.Length);
                        flag = true;
                    }
                }
                if(IsInputKey(e))
                {
                    if (flag)
                    {
                        txtData.Text += addedString;
                        txtData.Select(txtData.Text.Length - addedString.Length,
                                                        addedString.Length);
                        txtData.SelectionStart = txtData.Text.Length - addedString.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Treats letters, top-row and numpad digits, space, punctuation OEM keys and numpad
        /// operators as typed characters. Key names are compared as strings, so for example "D5"
        /// falls in D0–D9 while "Delete" sorts after "D9".
        /// </summary>
        private bool IsInputKey(KeyEventArgs e)
        {
            if (
                   e.Key.ToString() == "Oem3"
                || e.Key == Key.OemMinus
                || e.Key == Key.OemPlus
                || e.Key == Key.Oem4
                || e.Key.ToString() == "Oem6"
                || e.Key.ToString() == "Oem1"
                || e.Key == Key.Oem7
                || e.Key == Key.OemComma
                || e.Key == Key.OemPeriod
                || e.Key == Key.Oem2
                || e.Key == Key.Divide
                || e.Key == Key.Multiply
                || e.Key == Key.Subtract
                || e.Key == Key.Add
                || e.Key == Key.Decimal
                || e.Key == Key.Space
                || (e.Key.ToString().Length == 1 && e.Key.ToString().CompareTo("A") >= 0 && e.Key.ToString().CompareTo("Z") <= 0)
                || (e.Key.ToString().Length == 1 && e.Key.ToString().CompareTo("a") >= 0 && e.Key.ToString().CompareTo("z") <= 0)
                || (e.Key.ToString().StartsWith("NumPad") && e.Key.ToString().CompareTo("NumPad0") >= 0 && e.Key.ToString().CompareTo("NumPad9") <= 0)
                || (e.Key.ToString().StartsWith("D") && e.Key.ToString().CompareTo("D0") >= 0 && e.Key.ToString().CompareTo("D9") <= 0)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tab with a highlighted suggestion accepts the whole text as the standard. Tab with no
        /// selection moves focus into the list instead.
        /// </summary>
        void OnStandardKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (this.txtStandard.SelectionLength > 0)
                    this.entryMakerItem.Standard = this.txtStandard.Text;
                else
                    this.FocusFirstStandard();
            }
        }

        void OnStandardSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedValue, for example while the list is cleared or reset to -1, is
            // ignored, so Standard keeps its last value.
            if (this.lbStandards.SelectedValue != null)
                this.entryMakerItem.Standard = this.lbStandards.SelectedValue.ToString();
        }

        /// <summary>
        /// Dispatcher.BeginInvoke takes a Delegate, so the lambda needs a concrete delegate type to
        /// convert to.
        /// </summary>
        private delegate void ScorllDelegate();

    }

    /// <summary>
    /// Edit-mode presenter. OldData keeps the value the entry had before editing, so saving an
    /// unchanged value is not reported as a duplicate of itself.
    /// </summary>
    public class EntryEditDialogPresenter : AbstractDialogPresenter
    {
        // 声明容器
        private IUnityContainer container;

        // 声明对话框的View界面
        private IEntryDialogView view;

        // 声明对话框
        IMessageBoxService msgSvc;

        private string oldData;
        public string OldData
        {
            get { return this.oldData; }
            set
            {
                this.oldData = value;
            }
        }

        private string oldStandard;
        public string OldStandard
        {
            get { return this.oldStandard; }
            set
            {
                this.oldStandard = value;
            }
        }

        private EntriesPM listPM;
        public EntriesPM ListPM
        {
            get { return this.listPM; }
            set { this.listPM = value; }
        }

        private bool isMultiEdit;
        public bool IsMultiEdit
        {
            get { return this.isMultiEdit; }
            set 
            {
                this.isMultiEdit = value;
                // Forwards to the view, which hides the data and comments fields in multi-edit
                // mode.
                view.IsMultiEdit = value;
            }
        }

        public bool IsChangeOthers
        {
            get 
            {
                return view.IsChangeOthers;
            }
        }
         
        /// <summary>
        /// Has effect only if set before SchemeEntryMakerItem, because the view applies it in its
        /// Model setter.
        /// </summary>
        public bool IsNeedDisplayChangeOther
        {
            set { view.IsNeedDisplayChangeOther = value; }
        }

        //scheme standard对象
        private EntryMakerItem schemeEntryMakerItem;
        public EntryMakerItem SchemeEntryMakerItem
        {
            get { return this.schemeEntryMakerItem; }
            set 
            { 
                this.schemeEntryMakerItem = value;
                // Assigning the item rebinds the view and rebuilds its standards list.
                this.view.Model = this.SchemeEntryMakerItem;
            }
        }

        public EntryEditDialogPresenter(IUnityContainer container, IEntryDialogView view, IMessageBoxService msgSvc)
            : base(container)
        {
            this.container = container;
            this.view = view;
            this.msgSvc = msgSvc;
            // 把View界面赋给对话框的Content属性
            base.Content = this.view;

            base.Title = Resources.QKBSchemeNewEntryDlgPresenterEditTitle;
            base.OK.Text = Resources.QKBSchemeNewEntryDlgPresenterOKButtonText;
        }



        // 增加成功后执行的操作
        protected override void ExecuteOK()
        {
            // Data is required only when editing one entry, since multi-edit hides the data field.
            // A standard is always required. base.ExecuteOK runs only once every check passes.
            if (!IsMultiEdit && string.IsNullOrEmpty(this.SchemeEntryMakerItem.Data))
            {
                this.msgSvc.Show(Resources.QKBSchemeNewEntryDlgInvalidDataText,
                    Resources.QKBSchemeNewEntryDlgInvalidInputTitle,
                               MessageBoxButton.OK,
                               MessageBoxImage.Hand);
                return;
            }

            if (string.IsNullOrEmpty(this.SchemeEntryMakerItem.Standard))
            {
                this.msgSvc.Show(Resources.QKBSchemeNewEntryDlgInvalidAStandardText,
                    Resources.QKBSchemeNewEntryDlgInvalidInputTitle,
                               MessageBoxButton.OK,
                               MessageBoxImage.Hand);
                return;
            }

            if (!IsMultiEdit)
            {
                // Checks for duplicates only when the data changed. Example: OldData "X" and Data
                // "X" skip the check, while Data "Y" is looked up in ListPM.
                if (OldData != this.SchemeEntryMakerItem.Data && this.ListPM.IsExistSameData(this.SchemeEntryMakerItem.Data))
                {
                    IList<string> datas = new List<string>();
                    datas.Add(this.SchemeEntryMakerItem.Data);
                    // The view is cast to DependencyObject; the UserControl view satisfies this
                    // cast.
                    this.ListPM.FireEntriesDuplicated(datas, (DependencyObject)view);
                    return;
                }
            }
            base.ExecuteOK();
        }
    }

    /// <summary>
    /// Add-mode presenter. It keeps the dialog open after each successful add so several entries
    /// can be entered in a row.
    /// </summary>
    public class NewEntryDialogPresenter : AbstractDialogPresenter
    {
        // 声明容器
        private IUnityContainer container;

        // 声明对话框的View界面
        private IEntryDialogView view;

        // 声明对话框
        IMessageBoxService msgSvc;

        private EntriesPM listPM;
        public EntriesPM ListPM
        {
            get { return this.listPM; }
            set { this.listPM = value; }
        }

        private bool isGroup;
        public bool IsGroup
        {
            get { return this.isGroup; }
            set { this.isGroup = value; }
        }


        //scheme standard对象
        private EntryMakerItem schemeEntryMakerItem;
        public EntryMakerItem SchemeEntryMakerItem
        {
            get { return this.schemeEntryMakerItem; }
            set 
            { 
                this.schemeEntryMakerItem = value;
                this.view.Model = this.SchemeEntryMakerItem;
            }
        }

        public NewEntryDialogPresenter(IUnityContainer container, IEntryDialogView view, IMessageBoxService msgSvc)
            : base(container)
        {
            this.container = container;
            this.view = view;
            this.msgSvc = msgSvc;
            // 把View界面赋给对话框的Content属性
            base.Content = this.view;

            base.Title = Resources.QKBSchemeNewEntryDlgPresenterNewTitle;
            // The OK (Add) button starts disabled.
            base.OK.IsEnabled = false;
            base.OK.Text = Resources.QKBSchemeNewEntryDlgPresenterAddButtonText;
        }



        // 增加成功后执行的操作
        protected override void ExecuteOK()
        {
            // Data and standard are both required, with the same messages as the edit dialog.
            if (string.IsNullOrEmpty(this.SchemeEntryMakerItem.Data))
            {
                this.msgSvc.Show(Resources.QKBSchemeNewEntryDlgInvalidDataText,
                    Resources.QKBSchemeNewEntryDlgInvalidInputTitle,
                               MessageBoxButton.OK,
                               MessageBoxImage.Hand);
                return;
            }

            if (string.IsNullOrEmpty(this.SchemeEntryMakerItem.Standard))
            {
                this.msgSvc.Show(Resources.QKBSchemeNewEntryDlgInvalidAStandardText,
                    Resources.QKBSchemeNewEntryDlgInvalidInputTitle,
                               MessageBoxButton.OK,
                               MessageBoxImage.Hand);
                return;
            }

            // Any existing entry with the same data blocks the add. Focus returns to the data box
            // for correction.
            if (this.ListPM.IsExistSameData(this.SchemeEntryMakerItem.Data))
            {
                IList<string> datas = new List<string>();
                datas.Add(this.SchemeEntryMakerItem.Data);
                this.ListPM.FireEntriesDuplicated(datas, (DependencyObject)view);
                view.FocusDefalutElement();

                return;
            }

            // A standard that Contains reports missing is added to the item's list, so it shows up
            // in later filtering and completion.
            if (!SchemeEntryMakerItem.Standards.Contains(new VisibleText(SchemeEntryMakerItem.Standard)))
            {
                SchemeEntryMakerItem.Standards.Add(new VisibleText(SchemeEntryMakerItem.Standard));
            }

            IList<EntryPM> ies = new List<EntryPM>();
            // The stored entry gets the standard after ConvertSpecialStandardToValue, while the
            // dialog's item keeps the text as typed.
            ies.Add(new EntryPM(this.SchemeEntryMakerItem.Data, 
                StandardListHelper.ConvertSpecialStandardToValue(this.SchemeEntryMakerItem.Standard), 
                this.SchemeEntryMakerItem.Comments));

            if (this.listPM.AddEntriesOperate(ies))
            {
                // The last entered standard is recorded only when the add succeeds.
                this.listPM.LastEnteredValue2 = SchemeEntryMakerItem.Standard;
            }
            // Data is cleared and focus returns whatever the add result. base.ExecuteOK is not
            // called, so the dialog stays open for the next entry.
            this.SchemeEntryMakerItem.Data = "";
            view.FocusDefalutElement();
        }
    }
}
