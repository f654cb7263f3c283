/*
 * Contract for acting on one element of type T, with no result returned.
 */
namespace FendeVel.Platform.General
{
    public interface IProcesser<T>
    {
        void Process(T Element);
    }
}
