/*
 * An interface with no members; it gives the portlet's view a type.
 */
namespace FendeVel.Unity.DatabaseConnection.Views
{
    public interface IDatabaseConnectionPortletView
    {
    }
}
