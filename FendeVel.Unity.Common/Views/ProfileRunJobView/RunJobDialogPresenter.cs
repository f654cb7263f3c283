using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using FendeVel.Unity.Common.Views.AbstractDialog;
using Unity;

namespace FendeVel.Unity.Common.Views.ProfileRunJobView
{
    /// <summary>
    /// Dialog for a profile job run; rows without a name are not passed on as macro variables.
    /// </summary>
    public class RunJobDialogPresenter : AbstractDialogPresenter, IRunJobDialogPresenter
    {
        public RunJobDialogPresenter(IUnityContainer container, IRunJobDialogView view)
            : base(container)
        {
            Variables = new ObservableCollection<MacroVarPM>();
            view.Model = this;
            Content = view;
        }

        public ObservableCollection<MacroVarPM> Variables { get; private set; }

        public IList<IMacroVarPM> MacroVariables
        {
            get { return Variables.Where(v => !string.IsNullOrEmpty(v.Name)).Cast<IMacroVarPM>().ToList(); }
        }

        public bool Append { get; set; }

        public string Description { get; set; }
    }
}
