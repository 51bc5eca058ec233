/*
 * Holds an upload response's fields, with size kept as text.
 */
namespace Shared.MivaLin.Contracts.Google
{
    public class UploadFileResponse
    {
        public string mediaLink { get; set; }
        public string bucket { get; set; }
        public string contentType { get; set; }
        public string size { get; set; }

        public long getSizeInBytes()
        {
            if (size == null)
                return 0;

            // Unparsable size text also yields 0, because TryParse sets the result to 0 when it
            // fails.
            long.TryParse(size, out long sizeInBytes);
            return sizeInBytes;

        }
    }
}
