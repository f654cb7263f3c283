/*
 * Exposes a RequireClearUndo event that uses plain EventArgs.
 */
using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface IRequireClearUndoPM
    {
        event EventHandler RequireClearUndo;
    }
}
