namespace Shared
{
    public interface IScannerManager
    {
        void Pause();

        void Resume(bool delayed = false);

        void ShouldRead(bool shouldRead);
    }
}
