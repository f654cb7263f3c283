/*
 * Testing status of a node: available, unavailable, or needing an update.
 */
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public enum TestingStatus
    {
        Availble,
        Unavailbel,
        NeedUpdate
    }
}
