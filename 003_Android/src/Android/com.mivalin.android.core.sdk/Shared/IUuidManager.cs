/*
 * Supplies a uuid string through its one method, getUuid.
 */
namespace Shared
{
    public interface IUuidManager
    {
        string getUuid();

    }
}
