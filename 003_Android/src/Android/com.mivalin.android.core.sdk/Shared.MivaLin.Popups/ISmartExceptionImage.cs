/*
 * Decides, for each exception code, whether an error popup shows an image.
 */
namespace Shared.MivaLin.Popups
{
    public interface ISmartExceptionImage
    {
        bool shouldShowImage(int exceptionCode);
    }
}
