using System.Windows.Media;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// A presenter shown in the details area: the icon and the kind of what it shows.
    /// </summary>
    public interface IDetailsViewPresenter : IViewPresenter
    {
        ImageSource Icon { get; }

        string Type { get; }
    }
}
