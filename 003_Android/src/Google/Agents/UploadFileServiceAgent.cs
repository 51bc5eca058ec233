/*
 * Agent taking bucket name, file path, file name, upload content and token strings, with a
 * completion callback that has no arguments.
 */
using System;

namespace MivaLin.ServiceAgent.Google
{
    public interface IUploadFileServiceAgent : IServiceAgentBase
    {
        void initialize(string bucketName, string filePath, string fileName, string fileToUpload, string token, Action completion);
    }
}
