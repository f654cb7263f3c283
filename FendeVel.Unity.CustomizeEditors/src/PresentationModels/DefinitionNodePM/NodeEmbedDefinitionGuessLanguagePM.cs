/*
 * Edits a node's embedded pattern-analysis definition through a single selector, with no case type
 * and no cascade undo handling. The offered definitions are the locale's pattern-analysis
 * definitions of all data types, narrowed to the names the node allows. A None entry leads the
 * list when the node may be empty. After validation, choosing an entry writes its name, or an
 * empty string, straight to the node.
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
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>GuessLanguage定义节点的编辑器vm。
    /// </summary>
    public class NodeEmbedDefinitionGuessLanguagePM : EmbedDefinitionNodePMBase<DefNodeEmbedDefinitionGuessLanguage>
    {
        /// <summary>
        /// Allowed names from the node, with the None label at index 0 when empty is permitted;
        /// rebuilt on each LoadDefinitionList call.
        /// </summary>
        IList<string> definitionList;

        /// <summary>
        /// 实例化NodeEmbedDefinitionGuessLanguagePM
        /// </summary>
        /// <param name="container"></param>
        public NodeEmbedDefinitionGuessLanguagePM(IUnityContainer container) : base(container)
        {
        }
        /// <summary>
        /// 初始化definition的编辑器项
        /// </summary>
        /// <returns></returns>
        protected override PropertyEntityListSelectionItem InitDefinitionPropertyItem()
        {
            IEnumerable<IEntity> toDisplayDefinitions = LoadDefinitionList();

            // An empty embedded definition is shown as the None label so FindIndex can find the
            // prepended None entry; when nothing matches, the starting index is -1.
            definition = node.GetEmbeddedDefinition();
            if (string.IsNullOrEmpty(definition))
                definition =Unity.CustomizeEditors.Properties.Resources.NoneItem;

            return new PropertyEntityListSelectionItem(Unity.CustomizeEditors.Properties.Resources.DefinitionNodeEmbedDefinitionGuessLangDefChooserLabel,
                        Unity.CustomizeEditors.Properties.Resources.DefinitionNodeEmbedDefinitionGuessLangDefChooserEditLabel, toDisplayDefinitions.ToList().FindIndex(x => x.Name == definition), toDisplayDefinitions.ToList())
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
            // The node gives its allowed names with no case filter, and these names narrow the
            // locale's pattern-analysis definitions below.
            definitionList = node.AllDefinitions().Cast<string>().ToList();
            IQKBDataType dataType = QKBDataType.AllDataType;
            ((DefNode)node).GetDefinition().GetDatatype().GetName();

            IQKBLocale locale = container.Resolve<IQKBLocale>();
            IList<IEntity> toDisplayDefinitions = PropertyItemFactory.FilteDefintions(container.Resolve<IQKBLocaleService>().GetDefinitions(locale, dataType, QKBDefinitionTypes.PatternAnalysis, true).ToList(), definitionList);
            // When empty is allowed, None goes first in both lists, so allowed names [A, B] become
            // [None, A, B] and the display list starts with a None entry whose second value is
            // empty.
            if (node.GetCanBeEmpty())
            {
                this.definitionList.Insert(0, Resources.NoneItem);
                toDisplayDefinitions.Insert(0, new MockEntity(Resources.NoneItem, string.Empty));
            }

            return toDisplayDefinitions;
        }


        protected override IList<IEntity> GetDefinitionList()
        {
            // Builds into a local list, so the definitionList field stays as LoadDefinitionList
            // left it and None is added only to the returned entities.
            IList<string> definitionList = node.AllDefinitions().Cast<string>().ToList();
            IQKBDataType dataType = QKBDataType.AllDataType;
            ((DefNode)node).GetDefinition().GetDatatype().GetName();

            IQKBLocale locale = container.Resolve<IQKBLocale>();
            IList<IEntity> toDisplayDefinitions = PropertyItemFactory.FilteDefintions(container.Resolve<IQKBLocaleService>().GetDefinitions(locale, dataType, QKBDefinitionTypes.PatternAnalysis, true).ToList(), definitionList);
            if (node.GetCanBeEmpty())
            {
                toDisplayDefinitions.Insert(0, new MockEntity(Resources.NoneItem, string.Empty));
            }

            return toDisplayDefinitions;
        }


        /// <summary>
        /// 非空的错误提示
        /// </summary>
        protected override string NoneDefinitionErrorMsg { get { return Resources.DefinitionEditorErrorMsgLanguageDefinitionNotSet; } }
        /// <summary>
        /// definition表值改变时节点如何变化
        /// </summary>
        protected override void UpdateDefinition()
        {
            // Nothing is written to the node unless validation passes.
            if (ValidateChanges())
            {
                // Starts from an empty string, so a selected item that is not an IQKBDefinition
                // clears the node's embedded definition.
                definition = string.Empty;
                if (propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex] is IQKBDefinition)
                    definition = ((IQKBDefinition)propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex]).Name;
                // Writes the chosen name at once on each accepted change, since this editor has no
                // case type to keep in step with.
                node.SetEmbeddedDefinition(definition);
            }
        }
    }
}
