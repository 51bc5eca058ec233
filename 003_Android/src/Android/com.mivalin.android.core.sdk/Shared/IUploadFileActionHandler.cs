/*
 * Sets up an upload of one file to a named bucket with a token.
 */
namespace Shared
{
    public interface IUploadFileActionHandler : IActionHandlerBase
    {
        void initialize(string bucketName, string fileToUpload, string token);
    }
}
