/*
 * Edits a node that pairs an output case type with an embedded rule definition, where the chosen
 * case type decides which definitions are offered. Changing the case type reloads the offered
 * definitions. When undo is being recorded, the list swap is wrapped in a DefinitionListUndoable,
 * registered and run at once. That undoable and this model share one CasCadeRedoUndoStatusObject,
 * which marks whether a list swap came from a redo or an undo. UpdateDefinition and UpdateCaseType
 * read that mark to decide which of them writes the case type and definition back to the node, and
 * then reset it.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.DataQuality.Foundation.BlueFusionCSharp.DataDomain;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Storage;
using FendeVel.Unity.UIContract.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases;
using FendeVel.Unity.Common.Diagram;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Services.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>定义节点编辑器vm。
    /// </summary>
    public class NodeEmbedDefinitionCasePM : EmbedDefinitionNodePMBase<DefNodeEmbedDefinitionCase>
    {
        /// <summary>
        /// Case-type selector; its SelectedIndexInBF is cast to CaseType to pick the definition
        /// names the node allows, so it must exist before any definition list is loaded.
        /// </summary>
        private IPropertyCaseTypeListSelectionItem propertyCaseTypeItem;

        /// <summary>
        /// Names the node allows for the current case type, with the None label at index 0 when the
        /// node may be empty; rebuilt on each LoadDefinitionList call.
        /// </summary>
        IList<string> definitionList;

        private BoolObject isInCasCadeUndoDefition = new BoolObject(false);
        /// <summary>
        /// Passed by reference to every DefinitionListUndoable this model creates, so a status set
        /// in their Redo or Undo is seen here; starts outside any cascade.
        /// </summary>
        private CasCadeRedoUndoStatusObject casCadeRedoUndoStatusObjectForDefinition = new CasCadeRedoUndoStatusObject(EnumCasCadeRedoUndoStatus.NotInCasCade);

        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="container"></param>
        public NodeEmbedDefinitionCasePM(IUnityContainer container)
            : base(container)
        {
        }
        /// <summary>
        /// 初始化编辑器项
        /// </summary>
        protected override void InitPropertyItems()
        {
            // Built from the node's current output case, and before the base initialisation runs,
            // because LoadDefinitionList dereferences this item.
            propertyCaseTypeItem = PropertyItemFactory.CreateCaseTypePropertyItemWithCustom((int)node.GetOutputCase(), Unity.CustomizeEditors.Properties.Resources.DefinitionNodeEmbedDefinitionCaseCastTypeLabel);
            AddPropertyItemWithHandler(propertyCaseTypeItem, UpdateCaseType, new[] { "SelectedIndex" });
            base.InitPropertyItems();
        }
        /// <summary>
        /// 初始化definition的编辑器项
        /// </summary>
        /// <returns></returns>
        protected override PropertyEntityListSelectionItem InitDefinitionPropertyItem()
        {
            IEnumerable<IEntity> toDisplayDefinitions = LoadDefinitionList();

            // An empty stored definition is mapped to the None label so FindIndex below can match
            // the None entry that LoadDefinitionList prepends; when no entry matches, the starting
            // index is -1.
            definition = node.GetDefinition();
            if (string.IsNullOrEmpty(definition))
                definition = Unity.CustomizeEditors.Properties.Resources.NoneItem;

            return new PropertyEntityListSelectionItem(Unity.CustomizeEditors.Properties.Resources.DefinitionNodeEmbedDefinitionCaseDefinitionChooserLabel,
                        Unity.CustomizeEditors.Properties.Resources.DefinitionNodeEmbedDefinitionCaseDefinitionChooserEditLabel, toDisplayDefinitions.ToList().FindIndex(x => x.Name == definition), toDisplayDefinitions.ToList())
            {
                IsSelectAnExistEntity = CheckIfDefExisted(definition)
            };
        }
        /// <summary>
        /// 节点能否是空的定义项
        /// </summary>
        /// <returns></returns>
        protected override bool CanNodeBeEmpty()
        {
            return node.GetCanBeEmpty();
        }
        /// <summary>
        /// 加载definition列表
        /// </summary>
        protected override IList<IEntity> LoadDefinitionList()
        {
            // The selected case type narrows the node's allowed names, and
            // PropertyItemFactory.FilteDefintions then narrows the locale's embedded-rule
            // definitions of all data types to those names.
            CaseType type = (CaseType)propertyCaseTypeItem.SelectedIndexInBF;
            definitionList = node.AllDefinitions(type).Cast<string>().ToList();
            IQKBDataType dataType = QKBDataType.AllDataType;

            IQKBLocale locale = container.Resolve<IQKBLocale>();
            IList<IEntity> toDisplayDefinitions = PropertyItemFactory.FilteDefintions(container.Resolve<IQKBLocaleService>().GetDefinitions(locale, dataType, QKBDefinitionTypes.EmbeddedRules, true).ToList(), definitionList);
            // When empty is allowed, None goes first in both lists: allowed names [A, B] become
            // [None, A, B], and the display list starts with a None entry whose second value is
            // empty.
            if (node.GetCanBeEmpty())
            {
                this.definitionList.Insert(0, Resources.NoneItem);
                toDisplayDefinitions.Insert(0, new MockEntity(Resources.NoneItem, string.Empty));
            }

            return toDisplayDefinitions;
        }


        /// <summary>
        /// Builds the same display list as LoadDefinitionList, but into a local name list, so the
        /// definitionList field is left unchanged and None is added only to the returned entities.
        /// </summary>
        protected override IList<IEntity> GetDefinitionList()
        {
            CaseType type = (CaseType)propertyCaseTypeItem.SelectedIndexInBF;
            IList<string> definitionList = node.AllDefinitions(type).Cast<string>().ToList();
            IQKBDataType dataType = QKBDataType.AllDataType;

            IQKBLocale locale = container.Resolve<IQKBLocale>();
            IList<IEntity> toDisplayDefinitions = PropertyItemFactory.FilteDefintions(container.Resolve<IQKBLocaleService>().GetDefinitions(locale, dataType, QKBDefinitionTypes.EmbeddedRules, true).ToList(), definitionList);
            if (node.GetCanBeEmpty())
            {
                toDisplayDefinitions.Insert(0, new MockEntity(Resources.NoneItem, string.Empty));
            }
            return toDisplayDefinitions;
        }

        /// <summary>
        /// 非空的错误提示
        /// </summary>
        protected override string NoneDefinitionErrorMsg { get { return Resources.DefinitionEditorErrorMsgCaseDefinitionNotSet; } }
        #region helper method

        /// <summary>
        /// 保存有关当前definition类型的数据
        /// </summary>
        private void SaveAll()
        {
            // Nothing is written when validation fails; otherwise both the case type and the
            // definition are stored together.
            if (ValidateChanges())
            {
                node.SetOutputCase((CaseType)propertyCaseTypeItem.SelectedIndexInBF);
                // A negative index means no selection; index 0 is read like any other entry.
                IQKBDefinition selectedDef = propertyDefinitionItem.SelectedIndex >= 0 ? propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex] as IQKBDefinition : null;
                // No selection, a selected item that is not an IQKBDefinition, and the None entry
                // all store an empty string on the node.
                definition = selectedDef == null || selectedDef.Name == Unity.CustomizeEditors.Properties.Resources.NoneItem ? string.Empty : selectedDef.Name;
                node.SetDefinition(definition);
            }
        }

        /// <summary>
        /// 保存definition
        /// </summary>
        private void SaveDefinition()
        {
            if (ValidateChanges())
            {
                IQKBDefinition selectedDef = propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex] as IQKBDefinition; ;
                definition = (selectedDef).Name == Unity.CustomizeEditors.Properties.Resources.NoneItem ? string.Empty : (selectedDef).Name;
                node.SetDefinition(definition);
            }
        }

        /// <summary>
        /// castype属性值改变时definition表如何变化
        /// </summary>
        private void UpdateCaseType()
        {
            // Reloads for the new case type on every call, which refreshes the definitionList
            // field even on the path where the selector's items are not replaced.
            IList<IEntity> filtedDefs = LoadDefinitionList();

            // 如果处于注册 undo 状态
            if (mgrUndo.IsEnabled)
            {
                // Snapshots the freshly loaded list and the current list with the current
                // selection; the new index is -1, which SaveAll reads as no selection.
                DefinitionListUndoable undoable = new DefinitionListUndoable(propertyDefinitionItem, casCadeRedoUndoStatusObjectForDefinition, filtedDefs, propertyDefinitionItem.Items, -1, propertyDefinitionItem.SelectedIndex);
                mgrUndo.AddUndoable(undoable);
                // Redo applies the new list at once and sets the shared status to InCasCadeRedo,
                // so a definition change that reaches UpdateDefinition saves the node once and
                // clears the mark.
                undoable.Redo();
            }
            else
            {
                // Without undo recording, an InCasCadeUndo mark means UpdateDefinition skipped
                // saving the restored list and selection, so they are written here and the mark
                // cleared.
                if (casCadeRedoUndoStatusObjectForDefinition.Status == EnumCasCadeRedoUndoStatus.InCasCadeUndo)
                {
                    if (ValidateChanges())
                    {
                        SaveAll();
                    }

                    casCadeRedoUndoStatusObjectForDefinition.Status = EnumCasCadeRedoUndoStatus.NotInCasCade;
                }
            }
        }



        /// <summary>
        /// definition表值改变时节点如何变化
        /// </summary>
        protected override void UpdateDefinition()
        {
            // During a cascade redo the change is saved once and the mark cleared. During a
            // cascade undo nothing is saved here, which leaves the save to UpdateCaseType.
            // Otherwise the change is an ordinary edit and is saved.
            if (casCadeRedoUndoStatusObjectForDefinition.Status == EnumCasCadeRedoUndoStatus.InCasCadeRedo)
            {
                if (ValidateChanges())
                {
                    SaveAll();
                }

                casCadeRedoUndoStatusObjectForDefinition.Status = EnumCasCadeRedoUndoStatus.NotInCasCade;
            }
            else if (casCadeRedoUndoStatusObjectForDefinition.Status != EnumCasCadeRedoUndoStatus.InCasCadeUndo)
            {
                if (ValidateChanges())
                {
                    SaveAll();
                }
            }
        }

        #endregion
    }

    /// <summary>定义表undo方式的封装类型。
    /// </summary>
    public class DefinitionListUndoable : AbstractUndoable
    {
        private PropertyEntityListSelectionItem item;

        private IList<IEntity> newList;
        private IList<IEntity> oldList;

        private int newSelectIndex;
        private int oldSelectIndex;

        private CasCadeRedoUndoStatusObject casCadeRedoUndoStatusObject;

        /// <summary>
        /// 实例化DefinitionListUndoable
        /// </summary>
        /// <param name="item"></param>
        /// <param name="casCadeRedoUndoStatusObject"></param>
        /// <param name="newList"></param>
        /// <param name="oldList"></param>
        /// <param name="newSelectIndex"></param>
        /// <param name="oldSelectIndex"></param>
        public DefinitionListUndoable(PropertyEntityListSelectionItem item, CasCadeRedoUndoStatusObject casCadeRedoUndoStatusObject, IList<IEntity> newList, IList<IEntity> oldList, int newSelectIndex, int oldSelectIndex)
        {
            this.item = item;
            this.casCadeRedoUndoStatusObject = casCadeRedoUndoStatusObject;

            // The lists are copied so that later changes to the passed lists don't alter the
            // snapshots; the entities themselves are shared, not copied.
            this.newList = (IList<IEntity>)clone(newList);
            this.oldList = (IList<IEntity>)clone(oldList);

            this.newSelectIndex = newSelectIndex;
            this.oldSelectIndex = oldSelectIndex;
        }

        /// <summary>
        /// 克隆列表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private IList<IEntity> clone(IList<IEntity> list)
        {
            // A null list gives an empty snapshot, so Redo and Undo always have a list to apply.
            IList<IEntity> resultList = new List<IEntity>();

            if (list != null)
            {
                foreach (IEntity entity in list)
                {
                    resultList.Add(entity);
                }
            }

            return resultList;
        }

        /// <summary>
        /// 执行redo操作
        /// </summary>
        public override void Redo()
        {
            // Set before the list and index change, so any code those changes reach already sees
            // InCasCadeRedo.
            casCadeRedoUndoStatusObject.Status = EnumCasCadeRedoUndoStatus.InCasCadeRedo;
            item.UpdateList(newList);
            item.SelectedIndex = newSelectIndex;
        }

        /// <summary>
        /// 执行undo操作
        /// </summary>
        public override void Undo()
        {
            // Set before the old list and index are restored, so UpdateDefinition skips saving and
            // UpdateCaseType can save later.
            casCadeRedoUndoStatusObject.Status = EnumCasCadeRedoUndoStatus.InCasCadeUndo;
            item.UpdateList(oldList);
            item.SelectedIndex = oldSelectIndex;
        }
    }

    /// <summary>级联undo情况下的状态描述类型。
    /// </summary>
    public enum EnumCasCadeRedoUndoStatus
    {
        /// <summary>
        /// The resting state; the other two values are set by DefinitionListUndoable and put back
        /// to this after the pending save.
        /// </summary>
        NotInCasCade,
        InCasCadeUndo,
        InCasCadeRedo
    }

    /// <summary>级联undo情况下的状态描述类型。
    /// </summary>
    public class CasCadeRedoUndoStatusObject
    {
        /// <summary>
        /// Mutable on a shared class instance, so the model and its undoables all see one value.
        /// </summary>
        public EnumCasCadeRedoUndoStatus Status { get; set; }

        /// <summary>
        /// 实例化CasCadeRedoUndoStatusObject
        /// </summary>
        /// <param name="status"></param>
        public CasCadeRedoUndoStatusObject(EnumCasCadeRedoUndoStatus status)
        {
            this.Status = status;
        }
    }
}
