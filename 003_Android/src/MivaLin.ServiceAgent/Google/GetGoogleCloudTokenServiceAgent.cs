/*
 * Fetches a cloud access token with a body-less POST and passes the token string to the action
 * given to initialize, which must be called first.
 */
using System;
using System.Threading.Tasks;

using Shared;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent.Google
{
  public class GetGoogleCloudTokenServiceAgent : SmartResponseServiceAgentBase<GoogleTokenResponse>, IGetGoogleCloudTokenServiceAgent
  {
    private Action<string> callback;

    public void initialize(Action<string> callback)
    {
      this.callback = callback;
    }

    public async Task Execute()
    {
      var httpParameters = new HttpClientParameters(
        SmartResolver.GetInstance<IServiceUrlProvider>().GetGoogleAccessTokenFullUrl(),
        HttpRequestMethod.Post
      ){};

      await GeneralAsyncLoad(httpParameters, successCallback);
    }

    private void successCallback(GoogleTokenResponse response)
    {
      // A response without a token object yields null, and that null is still passed to the
      // callback.
      string tokenValue = response.token?.tokenValue;
      callback?.Invoke(tokenValue);
    }
  }
}
