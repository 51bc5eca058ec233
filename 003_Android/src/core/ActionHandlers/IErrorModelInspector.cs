/*
 * Takes an error as a source name and a numeric code.
 */
namespace Shared
{
    public interface IErrorModelInspector
    {
        void setError(string source, int errorCode);
    }
}
