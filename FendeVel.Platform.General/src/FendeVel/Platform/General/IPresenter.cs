/*
 * Contract for receiving a text message, either alone or paired with an object.
 */
namespace FendeVel.Platform.General
{
    public interface IPresenter
    {
        void OnViewInfo(string info);
        void OnViewInfo(string info, object item);
    }
}
