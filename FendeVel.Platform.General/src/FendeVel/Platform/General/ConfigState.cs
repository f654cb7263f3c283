/*
 * Four-state marker whose zero value is None, so an unassigned field holds None.
 */
namespace FendeVel.Platform.General
{
    public enum ConfigState { None, New, Read, Drop }
}
