/*
 * An interface with no members, giving these items a shared type.
 */
namespace FendeVel.Unity.DatabaseConnection.PresentationModels
{
    public interface IDatabasesItemPM
    {
    }
}
