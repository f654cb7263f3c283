/*
 * Creates the complete set of compound commands behind IDefinitionCommands. Each command gets its
 * display text and tooltip from localized resources. Most icons are loaded by file name through
 * ICustomizeIconService. Several commands instead reuse the icon of the matching command in the
 * shared ICommands set, so they look the same as those shared commands. Every property is assigned
 * only in the constructor and has a private setter, so callers get the same command objects for
 * the whole lifetime of the instance. None of the constructor steps depends on another, so their
 * order has no effect.
 */
using System.Windows.Input;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Services;

namespace FendeVel.Unity.CustomizeEditors.Commands
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// Implements IDefinitionCommands by building every command up front. Nothing is created
    /// lazily, and no command is replaced after construction.
    /// </summary>
    public class DefinitionCommands : IDefinitionCommands
    {
        #region Construction
        /// <summary>
        /// Both arguments are dereferenced right away, so passing null for either one fails during
        /// construction. The commands argument is read only here and is not kept.
        /// </summary>
        public DefinitionCommands(ICommands commands, ICustomizeIconService svcIcon)
        {
            // OpenQKBFiles has an empty label and tooltip here. Only the icon of the shared Open
            // command is set.
            OpenQKBFiles = new CompoundCommand(string.Empty, commands.Open.Icon, string.Empty);

            // The three stepping commands and the compare and category commands take their icons
            // from local image files, loaded by name through the icon service.
            StepToNext = new CompoundCommand(Resources.CommandStepToNext,
                                              svcIcon.GetIcon("StepToNext16.png"),
                                              Resources.CommandStepToNextTip);
            StepToNextChanged = new CompoundCommand(Resources.CommandStepToNextChanged,
                                                     svcIcon.GetIcon("StepToNextChanged.png"),
                                                     Resources.CommandStepToNextChangedTip);
            StepToPrevious = new CompoundCommand(Resources.CommandStepToPrevious,
                                                  svcIcon.GetIcon("StepToPrevious16.png"),
                                                  Resources.CommandStepToPreviousTip);
            ComparePatternTree = new CompoundCommand(Resources.CommandComparePatternTree,
                                                     svcIcon.GetIcon("Compare.png"),
                                                     Resources.CommandComparePatternTreeTip);
            ShowCategories = new CompoundCommand(Resources.CommandShowCategories,
                                                  svcIcon.GetIcon("ShowCategories.png"),
                                                 Resources.CommandShowCategoriesTip);

            // Insert is created with empty text and an empty tooltip, like OpenQKBFiles; only its
            // icon is set.
            Insert = new CompoundCommand(string.Empty, svcIcon.GetIcon("InsertNode.png"), string.Empty);
            // Remove is the only command built here with a key gesture. It takes both its icon and
            // its gesture from the shared Delete command at construction time.
            Remove = new CompoundCommand(Resources.CommandRemoveNode, commands.Delete.Icon,
                                         Resources.CommandRemoveNodeTip, commands.Delete.KeyGesture);
            EditNote = new CompoundCommand(Resources.CommandEditNode, svcIcon.GetIcon("Edit.png"),
                                           Resources.CommandEditNodeTip);

            MoveUp = new CompoundCommand(Resources.CommandMoveUp, svcIcon.GetIcon("MoveUp.png"),
                                         Resources.CommandMoveUpTip);
            MoveDown = new CompoundCommand(Resources.CommandMoveDown, svcIcon.GetIcon("MoveDown.png"),
                                           Resources.CommandMoveDownTip);
            MoveLeft = new CompoundCommand(Resources.CommandMoveLeft, svcIcon.GetIcon("MoveLeft.png"),
                                           Resources.CommandMoveLeftTip);
            MoveRight = new CompoundCommand(Resources.CommandMoveRight, svcIcon.GetIcon("MoveRight.png"),
                                            Resources.CommandMoveRightTip);

            // SetUsedFlag has a label but is given an empty tooltip.
            SetUsedFlag = new CompoundCommand(Resources.CommandUseFlag, svcIcon.GetIcon("UseFlag.png"),
                                              string.Empty);

            Collapse = new CompoundCommand(Resources.CommandCollapse, svcIcon.GetIcon("CollapseGroup.png"),
                                           Resources.CommandCollapseTip);
            Expand = new CompoundCommand(Resources.CommandExpand, svcIcon.GetIcon("ExpandGroup.png"),
                                         Resources.CommandExpandTip);
            ColorSelection = new CompoundCommand(Resources.CommandColorSelection, svcIcon.GetIcon("ColorSelection.png"),
                                                 Resources.CommandColorSelectionTip);
            // AddNote and Hold reuse the icons of the shared InsertNote and Lock commands rather
            // than loading their own images.
            AddNote = new CompoundCommand(Resources.CommandAddNote, commands.InsertNote.Icon,
                                          Resources.CommandAddNoteTip);
            Hold = new CompoundCommand(Resources.CommandHold, commands.Lock.Icon,
                                       Resources.CommandHoldTip);
            AutoLayout = new CompoundCommand(Resources.CommandAutoLayout, svcIcon.GetIcon("LayoutAuto.png"),
                                             Resources.CommandAutoLayoutTip);

            // The zoom and grid commands reuse the icons of the shared ZoomIn, ZoomOut, ZoomReset
            // and GridSubmenu commands.
            ZoomIn = new CompoundCommand(Resources.CommandZoomIn, commands.ZoomIn.Icon,
                                                    Resources.CommandZoomInTip);
            ZoomOut = new CompoundCommand(Resources.CommandZoomOut, commands.ZoomOut.Icon,
                                                    Resources.CommandZoomOutTip);
            ResetZoom = new CompoundCommand(Resources.CommandResetZoom, commands.ZoomReset.Icon,
                                                    Resources.CommandResetZoomTip);
            GridOption = new CompoundCommand(Resources.CommandGridOption, commands.GridSubmenu.Icon,
                                                    Resources.CommandGridOptionTip);
            // The two panel commands, for the property view and the test view, load their own
            // icons by file name.
            ShowPropView = new CompoundCommand(Resources.CommandShowPropView, svcIcon.GetIcon("DefinitionProperties.png"),
                                                 Resources.CommandShowPropViewTip);
            ShowTestView = new CompoundCommand(Resources.CommandShowTestView, svcIcon.GetIcon("ShowTesting.png"),
                                                 Resources.CommandShowTestViewTip);
        }
        #endregion

        #region IDefinitionCommands Members

        /// <summary>
        /// The private setters mean only the constructor above can assign these properties.
        /// </summary>
        public CompoundCommand OpenQKBFiles { get; private set; }
        public CompoundCommand Insert { get; private set; }
        public CompoundCommand Remove { get; private set; }
        public CompoundCommand EditNote { get; private set; }
        public CompoundCommand MoveUp { get; private set; }
        public CompoundCommand MoveDown { get; private set; }
        public CompoundCommand MoveLeft { get; private set; }
        public CompoundCommand MoveRight { get; private set; }
        public CompoundCommand SetUsedFlag { get; private set; }
        public CompoundCommand Collapse { get; private set; }
        public CompoundCommand Expand { get; private set; }
        public CompoundCommand ColorSelection { get; private set; }
        public CompoundCommand AddNote { get; private set; }
        public CompoundCommand Hold { get; private set; }
        public CompoundCommand AutoLayout { get; private set; }
        public CompoundCommand StepToNext { get; private set; }
        public CompoundCommand StepToNextChanged { get; private set; }
        public CompoundCommand StepToPrevious { get; private set; }
        public CompoundCommand ComparePatternTree { get; private set; }
        public CompoundCommand ShowCategories { get; private set; }
        public CompoundCommand ZoomIn { get; private set; }
        public CompoundCommand ZoomOut { get; private set; }
        public CompoundCommand ResetZoom { get; private set; }
        public CompoundCommand GridOption { get; private set; }
        public CompoundCommand ShowTestView { get; private set; }
        public CompoundCommand ShowPropView { get; private set; }
        #endregion
    }
}
