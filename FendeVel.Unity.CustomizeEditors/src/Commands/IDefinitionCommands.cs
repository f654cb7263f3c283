/*
 * Read-only contract listing the compound commands for editing definitions. They cover node
 * insertion, removal and movement, used flags, collapsing and expanding, coloring, notes, holding,
 * layout, stepping, pattern comparison, categories, zoom, grid options, and the test and property
 * views. DefinitionCommands implements it by creating each command once in its constructor, so
 * every getter returns the same instance each time.
 */
using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.CustomizeEditors.Commands
{
    public interface IDefinitionCommands
    {
        CompoundCommand OpenQKBFiles { get; }
        CompoundCommand Insert { get; }
        CompoundCommand Remove { get; }
        CompoundCommand EditNote { get; }
        CompoundCommand MoveUp { get; }
        CompoundCommand MoveDown { get; }
        CompoundCommand MoveLeft { get; }
        CompoundCommand MoveRight { get; }
        CompoundCommand SetUsedFlag { get; }
        CompoundCommand Collapse { get; }
        CompoundCommand Expand { get; }
        CompoundCommand ColorSelection { get; }
        CompoundCommand AddNote { get; }
        CompoundCommand Hold { get; }
        CompoundCommand AutoLayout { get; }
        CompoundCommand StepToNext { get; }
        CompoundCommand StepToNextChanged { get; }
        CompoundCommand StepToPrevious { get; }
        CompoundCommand ComparePatternTree { get; }
        CompoundCommand ShowCategories { get; }
        CompoundCommand ZoomIn { get; }
        CompoundCommand ZoomOut { get; }
        CompoundCommand ResetZoom { get; }
        CompoundCommand GridOption { get; }
        CompoundCommand ShowTestView { get; }
        CompoundCommand ShowPropView { get; }
    }
}
