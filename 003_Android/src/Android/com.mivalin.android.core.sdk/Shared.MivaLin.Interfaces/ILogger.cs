/*
 * Keeps log entries, returns them as one string, and clears them.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface ILogger
    {
        void retainLog(string log);
        string getLogs();
        void removeLogs();
    }
}
