/*
 * Scanner sources: Camera 0, Laser 1, defaultScanner 2.
 */
namespace Shared
{
    public enum ScannerType
    {
        Camera,
        Laser,
        defaultScanner
    }
}
