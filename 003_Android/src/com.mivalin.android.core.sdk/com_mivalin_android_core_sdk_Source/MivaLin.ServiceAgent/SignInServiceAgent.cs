/*
 * Signs a device in. Initialize keeps the sign-in data, location and handler. Execute posts a
 * SignInRequest built from them, and successCallback installs the returned token on the shared
 * SmartHttpClient before handing a converted Device to the caller.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class SignInServiceAgent : SmartResponseServiceAgentBase<DeviceResponse>, ISignInServiceAgent
    {
        private SignInData      signInData;
        private Action<Device>  callback;
        private Location        location;
        private string          url;

        /// <inheritdoc />
        public void Initialize(SignInData signInData, Location location, Action<Device> callback)
        {
            this.signInData = signInData;
            this.callback   = callback;
            this.location   = location;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetCustomerSignInFullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // The device type is sent as its ToString() text, and the location and MAC address go
            // along with the uuid and app version.
            var request    = new SignInRequest(signInData.uuid,
                                               signInData.appVersion,
                                               signInData.deviceType.ToString(),
                                               location,
                                               signInData.macAddress);
            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(DeviceResponse response)
        {
            var deviceContract = response.device;
            var token = deviceContract.token;
            // The token is installed before the handler runs, so calls made from the handler
            // already carry the bearer header. A null token leaves the previous authentication in
            // place.
            if(token != null)
            {
                SmartHttpClient.Instance.setAuthentication("Bearer", token);
            }
            Device device = new DeviceConverter().convert(deviceContract);
            callback?.Invoke(device);
        }       
    }
}
