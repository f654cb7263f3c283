/*
 * Exposes a RequireReload event whose arguments are BoolEventArgs.
 */
using System;
using FendeVel.Unity.CustomizeEditors.Events;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface IRequireReloadPM
    {
        event EventHandler<BoolEventArgs> RequireReload;
    }
}
