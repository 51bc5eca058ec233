/*
 * Returns a bucket name as a string for log purposes.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IBucketProvider
    {
        string provideForLogs();
    }
}
