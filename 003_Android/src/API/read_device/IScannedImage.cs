/*
 * Describes a scanned image by its width, height, size in bytes, and whether it is empty.
 */
namespace com.mivalin.devices.api
{
	public interface IScannedImage
	{
		int GetWidth();

		int GetHeight();

		bool IsEmpty();

		long GetSizeBytes();
	}
}
