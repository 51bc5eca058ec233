/*
 * Single-method contract for resuming the scanner.
 */
namespace Shared
{
    public interface IResumeScanner
    {
        void resumeScanner();
    }
}
