/*
 * An empty interface: DataViewerCommands implements it and adds nothing.
 */
namespace FendeVel.Unity.Common.Commands
{
    public interface IDataViewerCommands
    {
    }
}
