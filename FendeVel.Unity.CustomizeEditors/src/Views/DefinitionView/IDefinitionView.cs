/*
 * Definition view that receives, all write-only, its commands, model, QKB file opening commands
 * and a Composite region manager.
 */
using System.Collections.Generic;
using FendeVel.Framework.Commands;
using Microsoft.Practices.Composite.Regions;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
    public interface IDefinitionView
    {
        object Commands { set; }
        object Model { set; }
        IList<IVisualCommand> OpenQKBFileCommands { set; }
        IRegionManager RegionManager { set; }
    }
}
