/*
 * Declares no members; implementing types need add nothing.
 */
namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    public interface IDatabaseConnectionHandler
    {
    }
}
