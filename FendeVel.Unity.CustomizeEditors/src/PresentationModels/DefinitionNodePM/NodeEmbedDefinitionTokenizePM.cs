/*
 * Edits a tokenize-definition node embedded in a definition. It offers a kind selector (only when
 * the node allows extraction), the embedded definition list and an allow-input checkbox, and
 * writes changes back to the node. Initialization reads the node's current definition to pick the
 * starting kind, then lets the base build the definition item from this class's overrides. User
 * changes go through UpdateDefType, UpdateDefinition and UpdateAllowInput, which record undoables
 * and call SaveAll. The shared BoolObject flags mark undo replays so they are not saved twice.
 * OnPropertyChanged then publishes a parse-input event, raises RequireReload, or defers to the
 * base.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using System.ComponentModel;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// NodeEmbedDefinitionTokenizePM
    /// </summary>
    public class NodeEmbedDefinitionTokenizePM : EmbedDefinitionNodePMBase<DefNodeEmbedDefinitionTokenize>,IRequireReloadPM
    {
        /// <summary>
        /// Editable only while a real definition is selected; UpdateDefinition locks it and forces
        /// it to false when the selection is none or empty.
        /// </summary>
        private PropertyBooleanItem propertyAllowInputItem = null;
        /// <summary>
        /// Created in InitPropertyItems only when allowExtractionDef is true, and stays null
        /// otherwise. Index 0 stands for no definition, and SaveAll treats index 2 as extraction.
        /// </summary>
        private IPropertyStringListSelectionItem propertyDefTypeItem = null;
        /// <summary>
        /// Set by UpdateDefinition and by choosing kind index 0. OnPropertyChanged consumes it
        /// once, clearing it and raising RequireReload instead of calling the base.
        /// </summary>
        private bool isNeedReloadDefintion = false;
        /// <summary>
        /// Shared with every DefinitionUndoable. Its Undo sets this to true, which makes
        /// UpdateDefinition skip SaveAll; UpdateDefType resets it to false afterwards.
        /// </summary>
        private BoolObject isInCasCadeUndoDefition = new BoolObject(false);
        private BoolObject isInCasCadeUndoAllow = new BoolObject(false);
        /// <summary>
        /// Set when only the allow-input flag was written. While it is true, every
        /// OnPropertyChanged publishes DefinitionNodeParseInputChangeEvent; SaveAll clears it at
        /// its start.
        /// </summary>
        private bool isNeedUpdateTestingBiewByParseInput = false;
        /// <summary>
        /// Read from the node once at initialization. It decides the labels, whether the kind
        /// selector exists, and whether the list loaders read the selector or assume PARSE.
        /// </summary>
        private bool allowExtractionDef = false;
        private String lblDefinition;
        private String lblAllow;
        /// <summary>
        /// The node's definition name at initialization. It feeds IsDefinitionEmpty and the
        /// RequireReload argument, and is not updated afterwards.
        /// </summary>
        private String lastDefinition = null;

        #region Untoken
        /// <summary>
        /// Records one old/new pair for a boolean property item. Undo raises the shared flag before
        /// assigning, so the change handler fired by that assignment can tell it is a replay; Redo
        /// leaves the flag untouched.
        /// </summary>
        public class BoolUndoable : AbstractUndoable
        {
            private PropertyBooleanItem item;
            private bool newValue;
            private bool oldValue;

            private BoolObject isInCasCadeUndo;

            public BoolUndoable(PropertyBooleanItem item, BoolObject isInCasCadeUndo, bool newValue,bool oldValue)
            {
                this.item = item;
                this.isInCasCadeUndo = isInCasCadeUndo;
                this.newValue = newValue;
                this.oldValue = oldValue;
            }

            public override void Redo()
            {
                item.Value = newValue;
            }

            public override void Undo()
            {
                isInCasCadeUndo.Value = true;
                item.Value = oldValue;
            }
        }

        /// <summary>
        /// Records a list and its selection before and after a kind change, so undo can restore
        /// both together.
        /// </summary>
        public class DefinitionUndoable : AbstractUndoable
        {
            private PropertyEntityListSelectionItem item;
            private IList<IEntity> newList;
            private IList<IEntity> oldList;

            private BoolObject isInCasCadeUndo;

            private int newSelectIndex;
            private int oldSelectIndex;

            public DefinitionUndoable(PropertyEntityListSelectionItem item, BoolObject isInCasCadeUndo, IList<IEntity> newList, IList<IEntity> oldList,int newSelectIndex,int oldSelectIndex)
            {
                this.item = item;
                this.isInCasCadeUndo = isInCasCadeUndo;
                // The lists are copied because the item's own Items list is replaced by
                // UpdateList. Without the copy, the recorded old list could change after Redo.
                this.newList = clone(newList);
                this.oldList = clone(oldList);
                this.newSelectIndex = newSelectIndex;
                this.oldSelectIndex = oldSelectIndex;
            }

            /// <summary>
            /// Makes a shallow copy: the same entity references in a new list. A null list becomes
            /// an empty list.
            /// </summary>
            private IList<IEntity> clone(IList<IEntity> list)
            {
                IList<IEntity> listRet = new List<IEntity>();
                if (list != null)
                {
                    foreach (IEntity em in list)
                    {
                        listRet.Add(em);
                    }
                }

                return listRet;
            }

            public override void Redo()
            {
                // The list is replaced before the index is set, so the index refers to entries of
                // the new list.
                item.UpdateList(newList);
                item.SelectedIndex = newSelectIndex;
            }

            public override void Undo()
            {
                // The flag is raised before the list and index are restored, so the
                // selection-change handlers see the replay.
                isInCasCadeUndo.Value = true;
                item.UpdateList(oldList);
                item.SelectedIndex = oldSelectIndex;
            }
        }
        #endregion
        public NodeEmbedDefinitionTokenizePM(IUnityContainer container)
            : base(container)
        {

        }

        protected override void InitPropertyItems()
        {
            Rename();
            allowExtractionDef = node.AllowExtractionAsTokenizeDefinition();
            InitLayout(allowExtractionDef);
            definition = string.Empty;
            // GetTokenizeDefinition fills definition by reference and returns whether the stored
            // definition is an extraction.
            bool t = node.GetTokenizeDefinition(ref definition);
            lastDefinition = definition;

            // The starting kind comes from the stored definition: true gives EXTRACTION; false
            // with "" gives NONE; false with a name such as "Addr" gives PARSE.
            if (allowExtractionDef)
            {
                EnumEmbedType value = EnumEmbedType.NONE;
                if (t)
                {
                    value = EnumEmbedType.EXTRACTION;
                }
                else
                {
                    if (definition.Length == 0)
                    {
                        value = EnumEmbedType.NONE;
                    }
                    else
                    {
                        value = EnumEmbedType.PARSE;
                    }
                }
                // The selector must exist before the base initialization, because
                // InitDefinitionPropertyItem and the list loaders read its SelectedIndex whenever
                // allowExtractionDef is true.
                propertyDefTypeItem = PropertyItemFactory.CreateTokenizingDefinitionTypePropertyItem((int)value);
                AddPropertyItemWithHandler(propertyDefTypeItem, UpdateDefType, "SelectedIndex");
            }

            base.InitPropertyItems();

            propertyAllowInputItem = new PropertyBooleanItem(lblAllow, node.GetAllowParsedInput());
            // The checkbox is editable only when the selection index is valid and the selected
            // name is neither the none placeholder nor empty.
            propertyAllowInputItem.IsEditable = propertyDefinitionItem.SelectedIndex != -1
                && !Resources.NoneItem.Equals(propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex].Name) 
                && !string.IsNullOrEmpty(propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex].Name);
            AddSeparator();
            AddPropertyItemWithHandler(propertyAllowInputItem, UpdateAllowInput, "Value");
        }

        protected override PropertyEntityListSelectionItem InitDefinitionPropertyItem()
        {
            // An empty definition becomes the placeholder name, so FindIndex matches the none
            // entry that the loader inserts at index 0. A name missing from the list gives index
            // -1, which means no selection.
            if (string.IsNullOrEmpty(definition) && node.GetCanBeEmpty())
            {
                definition = Resources.NoneItem;
            }

            string blankName = ((DefNode)node).GetDefinition().GetDatatype().GetName();

            IList<IEntity> defList = getFilteredDefinitionList();

            return new PropertyEntityListSelectionItem(lblDefinition, Resources.DefinitionEditorOpenDefinitionTitle,
                                                       defList.ToList().FindIndex(x => x.Name == definition), defList,
                                                       Resources.DefinitionEditorConfirmChangeDefinitionTitle)
            {
                IsDefinitionEmpty =
                    (string.IsNullOrEmpty(lastDefinition) || lastDefinition == Resources.NoneItem) ? true : false,
                IsSelectAnExistEntity = CheckIfDefExisted(definition),
                IsEditable = allowExtractionDef ? propertyDefTypeItem.SelectedIndex != 0 : true
            };
        }

        protected override bool CanNodeBeEmpty()
        {
            return node.GetCanBeEmpty();
        }

        /// <summary>
        /// The parse-input branch takes precedence and still forwards to the base. The reload
        /// branch replaces the base call entirely.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isNeedUpdateTestingBiewByParseInput)
            {
                aggregator.GetEvent<DefinitionNodeParseInputChangeEvent>().Publish(Definition);
                base.OnPropertyChanged(sender, e);
            }
            else if (isNeedReloadDefintion)
            {
                isNeedReloadDefintion = false;
                string newDefName = GetNewDefName();
                if(RequireReload!=null)
                    RequireReload(this, new BoolEventArgs(string.IsNullOrEmpty(lastDefinition)||string.IsNullOrEmpty(newDefName)));
            }
            else {
                base.OnPropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Builds the list in the order of the node's own definition names. For each name it takes
        /// the valid definition of that name in the main definition's locale, otherwise in the
        /// nearest ancestor locale. Names with no match anywhere up the chain are left out.
        /// </summary>
        protected IList<IEntity> getFilteredDefinitionList()
        {
            IQKBDefinition def = container.Resolve<IEntity>() as IQKBDefinition;//主定义
            IQKBLocaleService service = container.Resolve<IQKBLocaleService>();
            IList<IEntity> defList = new List<IEntity>();

            // Without an extraction option the kind is always PARSE, so the list always holds
            // parse definitions.
            EnumEmbedType type = allowExtractionDef ?(EnumEmbedType)propertyDefTypeItem.SelectedIndex : EnumEmbedType.PARSE ;
            
            //加载子定义列表
            if (type != EnumEmbedType.NONE)
            {
                bool isExtraction = type == EnumEmbedType.EXTRACTION;
                IList<String> allDefinitionNames = node.AllDefinitions(isExtraction).Cast<string>().ToList();
                IList<IQKBDefinition> listAllValidDefinitions = service.GetDefinitions(def.Locale, QKBDataType.AllDataType, isExtraction?QKBDefinitionTypes.Extraction:QKBDefinitionTypes.Parse, true).ToList();
                foreach (String CurName in allDefinitionNames)
                {
                    // 名字相等按首领域匹配
                    IQKBDefinition def1 = listAllValidDefinitions.FirstOrDefault(item => item.Name == CurName && item.Locale.Name == def.Locale.Name);
                    if (def1 != null)
                        defList.Add(def1);
                    else
                    {
                        // 否则按一级领域匹配
                        IQKBLocale parentLocal = def.Locale.Parent;
                        while (parentLocal!=null)
                        {
                            def1 = listAllValidDefinitions.FirstOrDefault(item => item.Name == CurName && item.Locale.Name == parentLocal.Name);
                            if (def1 != null)
                            {
                                defList.Add(def1);
                                break;
                            }
                            parentLocal = parentLocal.Parent;
                        }
                    }
                }
            }            
            
            if (node.GetCanBeEmpty())
            {
                // The none placeholder goes first when the node may be empty. A Case definition
                // gets it only when the kind is NONE, so with a real kind a Case definition must
                // select an actual definition.
                if(Definition.DefType != QKBDefinitionTypes.Case || type == EnumEmbedType.NONE)
                defList.Insert(0, new MockEntity(Resources.NoneItem, string.Empty));
            }

            return defList;
        }

       /// <summary>
       /// Gives the same kind choice and placeholder rule as getFilteredDefinitionList, but leaves
       /// the name filtering to PropertyItemFactory.FilteDefintions instead of the locale walk.
       /// </summary>
       protected override IList<IEntity> LoadDefinitionList()
        {
            IQKBDefinition def = container.Resolve<IEntity>() as IQKBDefinition;
            IQKBLocaleService service = container.Resolve<IQKBLocaleService>();
            IList<IEntity> defList = new List<IEntity>();

            EnumEmbedType type = allowExtractionDef ?(EnumEmbedType)propertyDefTypeItem.SelectedIndex: EnumEmbedType.PARSE ;
            
            IList<string> existNames = new List<string>();
            if (type != EnumEmbedType.NONE)
            {
                bool isExtraction = type == EnumEmbedType.EXTRACTION;
                existNames = node.AllDefinitions(isExtraction).Cast<string>().ToList();
                defList = PropertyItemFactory.FilteDefintions(service.GetDefinitions(def.Locale, QKBDataType.AllDataType, isExtraction?QKBDefinitionTypes.Extraction:QKBDefinitionTypes.Parse, true).ToList(),existNames);
            }

            if (node.GetCanBeEmpty())
            {
                if(Definition.DefType != QKBDefinitionTypes.Case || type == EnumEmbedType.NONE)
                defList.Insert(0, new MockEntity(Resources.NoneItem, string.Empty));
            }

            return defList;
        }

        protected override IList<IEntity> GetDefinitionList()
        {
            return LoadDefinitionList();
        }

        protected override string NoneDefinitionErrorMsg
        {
            get { return Resources.DefinitionEditorErrorMsgTokenizingDefinitionNotSet; }
        }

        private void Rename()
        {
            if (allowExtractionDef)
            {
                Name = Resources.DefinitionEditorEmbedTokenizingDefinitionName;
            }
            else
            {
                Name = Resources.DefinitionEditorEmbedTokenizingDefinitionName;
            }
        }

        /// <summary>
        /// Labels are fixed at initialization; a later kind change does not relabel the items.
        /// </summary>
        private void InitLayout(bool allowExtractionDef)
        {
            if (allowExtractionDef)
            {
                lblDefinition = Resources.DefinitionEditorEmbedTokenizingDefinitionLabel;
                lblAllow = Resources.DefinitionEditorAllowTokenizedInputLabel;
            }
            else
            {
                lblDefinition = Resources.DefinitionEditorEmbedTokenizingParseDefinitionLabel;
                lblAllow = Resources.DefinitionEditorAllowParsedInputLabel;
            }
        }

        private void SaveAll()
        {
            // Cleared first so that only this call's outcome decides whether the next property
            // change publishes the parse-input event.
            isNeedUpdateTestingBiewByParseInput = false;

            String newDef = GetNewDefName();
            String oldDef = String.Empty;
            bool isExtraction = node.GetTokenizeDefinition(ref oldDef);
            // Without a kind selector the new definition is always written as a parse definition.
            bool isNewDefExtraction = allowExtractionDef ? propertyDefTypeItem.SelectedIndex == 2 : false;
            // Because && binds tighter than ||, the full definition is written in three cases.
            // First, the name or kind changed while something is selected. Second, the kind is
            // index 0. Third, the kind is index 1, there was no previous definition, and something
            // is selected. For example, old parse "A" with new "B" selected writes (false, "B",
            // allow flag).
            if ((!oldDef.Equals(newDef) || isExtraction != isNewDefExtraction) && propertyDefinitionItem.SelectedIndex != -1 || (propertyDefTypeItem != null && propertyDefTypeItem.SelectedIndex == 0) || (propertyDefTypeItem != null && propertyDefTypeItem.SelectedIndex == 1 && oldDef == string.Empty && propertyDefinitionItem.SelectedIndex != -1))
            {
                // The checkbox value is written together with the definition.
                node.SetTokenizeDefinition(isNewDefExtraction, newDef, propertyAllowInputItem.Value);
                propertyDefinitionItem.IsDefinitionEmpty = (string.IsNullOrEmpty(newDef) || newDef == Resources.NoneItem) ? true : false;
            }
            else if (node.GetAllowParsedInput() != propertyAllowInputItem.Value)//相当于禁止操作，不进入撤销系统
            {
                node.SetAllowParsedInput(propertyAllowInputItem.Value);
                // Lets OnPropertyChanged publish the parse-input change for this flag-only edit.
                isNeedUpdateTestingBiewByParseInput = true;
            }
        }

        /// <summary>
        /// Returns "" when nothing is selected or the placeholder is selected. For a Case
        /// definition it also returns "" while the kind is index 0, so the node never stores the
        /// placeholder text.
        /// </summary>
        private String GetNewDefName() {
            String newDef = "";
            if (propertyDefinitionItem.SelectedIndex != -1)
            {
                newDef = propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex].Name;
            }
            
            //不需要分离标准化和定义标注的情况下提前处理异常值
            if (Definition.DefType == QKBDefinitionTypes.Case)
            {
                newDef = (propertyDefTypeItem.SelectedIndex == 0)?"":newDef;
            }
            newDef = (newDef == Resources.NoneItem) ? string.Empty : newDef;

            return newDef;
        }

        /// <summary>
        /// Raised only from OnPropertyChanged. A true argument signals a switch between an empty
        /// and a non-empty definition.
        /// </summary>
        public event EventHandler<BoolEventArgs> RequireReload;

        private void UpdateDefType()
        {
            // The definition list is editable for every kind except index 0.
            propertyDefinitionItem.IsEditable = propertyDefTypeItem.SelectedIndex != 0;

            // While the undo manager is enabled, this handles a live user change; otherwise it
            // handles the end of an undo replay.
            if (mgrUndo.IsEnabled)
            {
                if (propertyDefTypeItem.SelectedIndex == 0)
                {
                    // Choosing no definition clears the checkbox, marks a reload and saves at
                    // once, without recording a list undoable.
                    propertyAllowInputItem.Value = false;
                    isNeedReloadDefintion = true;
                    SaveAll();
                }
                else
                {

                    IList<IEntity> currentDefList = LoadDefinitionList();
                    // The new side is the list for the chosen kind with no selection (-1); the old
                    // side is the current items and selection. The constructor copies both before
                    // Redo replaces the item's list, so the user must pick a definition after
                    // switching kind.
                    DefinitionUndoable undo = new DefinitionUndoable(propertyDefinitionItem, isInCasCadeUndoDefition, currentDefList, propertyDefinitionItem.Items, -1, propertyDefinitionItem.SelectedIndex);
                    mgrUndo.AddUndoable(undo);
                    undo.Redo();
                }
            }
            else
            {
                // After a replayed list restore, the node is saved only if the restored name
                // exists as a definition. The flag is then reset so later changes save normally.
                if (isInCasCadeUndoDefition.Value)
                {
                    String newDef = GetNewDefName();

                    if (CheckIfDefExisted(newDef))
                        SaveAll();
                }
                isInCasCadeUndoDefition.Value = false;
            }
        }

        protected override void UpdateDefinition()
        {
            // Any definition change marks a reload. Only the none branch below can cancel it, for
            // a Case definition whose kind is not index 0.
            isNeedReloadDefintion = true;
            //如果子定义选择结果为无，允许分析时输入设置为默认值
            if (propertyDefinitionItem.SelectedIndex == -1 
                || Resources.NoneItem.Equals(propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex].Name)
                || string.IsNullOrEmpty(propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex].Name))
            {
                if (Definition.DefType == QKBDefinitionTypes.Case && propertyDefTypeItem.SelectedIndex != 0)
                    isNeedReloadDefintion = false;

                propertyAllowInputItem.IsEditable = false;

                if (mgrUndo.IsEnabled)
                {
                    // Forcing the checkbox to false is recorded as an undoable, so undo restores
                    // its earlier value together with the rest of the change.
                    BoolUndoable undo = new BoolUndoable(propertyAllowInputItem, isInCasCadeUndoAllow, false, propertyAllowInputItem.Value);
                    mgrUndo.AddUndoable(undo);
                    undo.Redo();
                }
            }
            else
            {
                propertyAllowInputItem.IsEditable = true;
            }

            // Nothing is saved when validation fails, or while a definition undo is being
            // replayed, since the replay restores the values itself.
            if (ValidateChanges())
            {
                if (!isInCasCadeUndoDefition.Value)
                {
                    SaveAll();
                }
            }
        }

        /// <summary>
        /// Writes the flag straight to the node, without SaveAll or an undo entry. The raised flag
        /// then makes OnPropertyChanged publish the parse-input event.
        /// </summary>
        private void UpdateAllowInput()
        {
            node.SetAllowParsedInput(propertyAllowInputItem.Value);
            isNeedUpdateTestingBiewByParseInput = true;
        }
    }
}
