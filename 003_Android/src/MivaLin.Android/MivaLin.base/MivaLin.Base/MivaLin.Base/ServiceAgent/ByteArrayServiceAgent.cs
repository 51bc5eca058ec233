/*
 * Adapts the shared response handling for endpoints that may answer either with raw bytes or with
 * a JSON status envelope. BaseProcessResponse first tries to read the body as a BaseResponse. A
 * body that does not parse goes to the success callback as bytes. A parsed envelope is routed by
 * its header status, with an empty byte array as the payload.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;
using MivaLin;
namespace MivaLin.ServiceAgent
{
    public abstract class ByteArrayServiceAgent : ServiceAgentBase<byte[]>
    {
        protected override async Task<bool> BaseProcessResponse(Action<byte[]> successCallback, HttpResponseMessage httpResponseMessage)
        {
            BaseResponse response = null;
            // Any failure while reading or parsing is swallowed, so a binary body such as an image
            // simply leaves response null.
            try
            {
                response = GetBaseResponse(await GetJson(httpResponseMessage));
            }
            catch
            {
            }
            if (response == null)
            {
                byte[] content = await httpResponseMessage.Content.ReadAsByteArrayAsync();
                HandleOkStatusCode(successCallback, content);
                return true;
            }
            // This is reached only when the body parsed as an envelope; a 401 whose body is not
            // JSON takes the raw-bytes path above.
            if ((int)httpResponseMessage.StatusCode == 401)
            {
                throw new UnauthorizedSmartException();
            }
            ResponseStatus? status = response.header?.status;
            if (!status.HasValue)
            {
                throw new JsonSerializationException();
            }
            // Envelope replies carry no byte payload, so callbacks get a zero-length array; status
            // values outside the three cases return true without any callback.
            byte[] emptyArr = new byte[0];
            switch (status.Value)
            {
                case ResponseStatus.Ok:
                    HandleOkStatusCode(successCallback, emptyArr);
                    return true;
                case ResponseStatus.Warning:
                    return HandleWarningStatusCode(successCallback, emptyArr);
                case ResponseStatus.Error:
                    HandleErrorStatus(httpResponseMessage, emptyArr);
                    return false;
                default:
                    return true;
            }
        }
        private BaseResponse GetBaseResponse(string json)
        {
            JsonSerializerSettings settings = createJsonSettings();
            return JsonConvert.DeserializeObject<BaseResponse>(json, settings);
        }
    }
}
