/*
 * The handler for a timer tick; it passes only the sender, with no event data.
 */
namespace FendeVel.Unity.Common.Services
{
    public delegate void TimerTickEventHandler(object sender);
}
