/*
 * Contract for a single yes-or-no decision about one object of type T.
 */
namespace FendeVel.Platform.General
{
    public interface IIncluder<T>
    {
        bool Include(T obj);
    }
}
