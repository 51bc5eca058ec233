/*
 * Uploads a file's text to a storage bucket as a media upload and then runs the caller's action.
 * Call initialize before Execute, because Execute builds the URL and body from the stored fields.
 * The request goes through the base class's async load with a bearer token, and callback runs the
 * completion.
 */
using System;
using System.Threading.Tasks;

using Shared;
using Shared.MivaLin.Contracts.Google;

namespace MivaLin.ServiceAgent.Google
{
  public class UploadFileServiceAgent : ServiceAgentBase<UploadFileResponse>, IUploadFileServiceAgent
  {
    private string bucketName;
    private string filePath;
    private string fileName;
    private string fileToUpload;
    private string token;
    private Action completion;

    public void initialize(string bucketName, string filePath, string fileName, string fileToUpload, string token,Action completion)
    {
      this.bucketName = bucketName;
      this.filePath = filePath;
      this.fileName = fileName;
      this.fileToUpload = fileToUpload;
      this.token = token;
      this.completion = completion;
    }

    public async Task Execute()
    {
      var httpParameters = new HttpClientParameters(
        buildUrl(),
        fileToUpload
      ){};

      httpParameters.setAuthentication("Bearer" , token);

      await GeneralAsyncLoad(httpParameters, callback); 
    }
    
    private string buildUrl()
    {
      string uloadTypeParam = "media";
      // Adds a slash only when one is missing, so "docs" and "a.txt" give "docs/a.txt". It also
      // rewrites the stored field.
      filePath = filePath.EndsWith('/') ? filePath : filePath + "/";
      string fullPath = filePath + fileName;
      
      return ConfigurationFlag.StorageServer() + "/upload/storage/v1/b/" + bucketName + "/o?uploadType="+uloadTypeParam+"&name=" +  fullPath;
       
    }

    // a media upload: the file's text is the body as it is, not a JSON string
    protected override string getRequestJson(object obj)
    {
      return fileToUpload;
    }

    private void callback(UploadFileResponse obj)
    {
      obj.getSizeInBytes();
      // A null completion is skipped.
      completion?.Invoke();
    }
  }
}
