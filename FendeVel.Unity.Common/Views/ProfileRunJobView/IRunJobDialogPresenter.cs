using System.Collections.Generic;

using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.Common.Views.ProfileRunJobView
{
    /// <summary>Asks for the options of a profile job run: macro variables, append and description.</summary>
    public interface IRunJobDialogPresenter : IAbstractDialogPresenter
    {
        IList<IMacroVarPM> MacroVariables { get; }
        bool Append { get; set; }
        string Description { get; set; }
    }
}
