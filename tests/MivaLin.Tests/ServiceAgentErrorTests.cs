/*
 * Checks how a service agent built on the app's own base class turns HTTP replies into
 * SmartExceptions, warnings or callbacks. The constructor registers into SmartResolver an
 * Answering proxy for the server address, another for localized text, and the app's network
 * handlers. It then starts an HttpListener on a free loopback port. The listener answers every
 * request with the status and body held in two fields, which each test sets before calling
 * ProbeServiceAgent.Load. Registrations go into the shared resolver, so each test instance
 * overwrites those of the previous one. Dispose closes the listener, which ends the Serve loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk.Tools;
using MivaLin.ServiceAgent;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>
    /// What the app's service agents make of a server's answers: a small agent on the app's own
    /// SmartResponseServiceAgentBase talks HTTP to a tiny server on 127.0.0.1 and the SmartException it throws is checked.
    /// </summary>
    public class ServiceAgentErrorTests : IDisposable
    {
        private readonly HttpListener server = new HttpListener();
        private readonly string serverUrl;
        private int replyStatus;
        private string replyBody;

        public ServiceAgentErrorTests()
        {
            // HttpListener prefixes must end with "/", hence the trailing slash.
            serverUrl = $"http://127.0.0.1:{FreePort()}/";
            // GetServerIp answers serverUrl. Every other method answers null, which Answering
            // turns into a default value for value types.
            SmartResolver.RegisterSingleton<IApplicationLifecycleManager>(Answering.Create<IApplicationLifecycleManager>(
                (method, args) => method.Name == nameof(IApplicationLifecycleManager.GetServerIp) ? serverUrl : null));
            // LocalizedString hands back its first argument unchanged.
            SmartResolver.RegisterSingleton<ILanguageUtil>(Answering.Create<ILanguageUtil>(
                (method, args) => method.Name == nameof(ILanguageUtil.LocalizedString) ? args[0] : null));
            SmartResolver.RegisterSingleton<INetworkExceptionResolver>(new AndroidNetworkExceptionResolver());
            SmartResolver.RegisterSingleton<IHttpMassegeHandlerProvider>(new AndroidHttpMassegeHandlerProvider());

            server.Prefixes.Add(serverUrl);
            server.Start();
            // Serve runs in the background and is not awaited. It reads replyStatus and replyBody
            // per request, so values set just before Load apply to that request.
            Task.Run(Serve);
        }

        public void Dispose()
        {
            server.Close();
        }

        [Theory]
        // an error body in SmartException form: the HTTP status makes the code ("80" + status)
        [InlineData(404, "{\"code\":311,\"level\":\"Error\",\"message\":\"Item not found\"}", 80404)]
        // an error body in BaseResponse form: the header's code
        [InlineData(500, "{\"header\":{\"status\":\"Error\",\"code\":202,\"message\":\"Order does not exist\"}}", 202)]
        // a 200 whose header says Error: the header's code
        [InlineData(200, "{\"header\":{\"status\":\"Error\",\"code\":202,\"message\":\"Order does not exist\"}}", 202)]
        // no JSON at all: "80" + status
        [InlineData(406, "Not Acceptable", 80406)]
        // 401: UnauthorizedSmartException, which makes the action handlers sign in again
        [InlineData(401, "", 80401)]
        public async Task ServerErrorTurnsIntoSmartExceptionCode(int status, string body, int expectedCode)
        {
            replyStatus = status;
            replyBody = body;

            // ThrowsAnyAsync also accepts subclasses, which the 401 case needs.
            SmartException error = await Assert.ThrowsAnyAsync<SmartException>(() => new ProbeServiceAgent().Load(serverUrl, response => { }));

            Assert.Equal(expectedCode, error.code);
            Assert.False(error is SmartWarning);
        }

        [Fact]
        public async Task WarningHeaderTurnsIntoSmartWarningAndOkHeaderReachesTheCallback()
        {
            replyStatus = 200;
            replyBody = "{\"header\":{\"status\":\"Warning\",\"code\":203,\"level\":\"Approve\",\"message\":\"Order changed\"}}";
            // ThrowsAsync requires exactly SmartWarning. Header code 203 must map to
            // WarningOrderVersionVerification, and the level text "Approve" to
            // ExceptionLevel.Approve.
            SmartWarning warning = await Assert.ThrowsAsync<SmartWarning>(() => new ProbeServiceAgent().Load(serverUrl, response => { }));
            Assert.Equal((int)SmartWarningCode.WarningOrderVersionVerification, warning.code);
            Assert.Equal(ExceptionLevel.Approve, warning.level);
            Assert.Equal("Order changed", warning.message);

            // Status stays 200 and only the body changes. An Ok header must reach the callback
            // without throwing.
            replyBody = "{\"header\":{\"status\":\"Ok\"}}";
            BaseResponse received = null;
            await new ProbeServiceAgent().Load(serverUrl, response => received = response);
            Assert.Equal(ResponseStatus.Ok, received.header.status);
        }

        [Fact]
        public async Task UnreachableServerIsOffline()
        {
            // FreePort releases the port again, so no listener answers there. The refused
            // connection must come back as TimeOutSmartException with code 701.
            string closedUrl = $"http://127.0.0.1:{FreePort()}/";

            SmartException error = await Assert.ThrowsAnyAsync<SmartException>(() => new ProbeServiceAgent().Load(closedUrl, response => { }));

            Assert.IsType<TimeOutSmartException>(error);
            Assert.Equal(701, error.code);
        }

        private async Task Serve()
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Dispose closes the listener, GetContextAsync throws, and returning here
                    // ends the loop.
                    context = await server.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body = Encoding.UTF8.GetBytes(replyBody);
                context.Response.StatusCode = replyStatus;
                context.Response.ContentType = "application/json";
                // The length is set before writing; the 401 case's empty body gives zero.
                context.Response.ContentLength64 = body.Length;
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static int FreePort()
        {
            // Port 0 makes the OS assign a free port, which is read back before the listener
            // stops.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private class ProbeServiceAgent : SmartResponseServiceAgentBase<BaseResponse>
        {
            public Task Load(string url, Action<BaseResponse> callback)
            {
                return GeneralAsyncLoad<BaseResponse>(new HttpClientParameters(url, HttpRequestMethod.Get), callback);
            }
        }

        /// <summary>
        /// Test double of an interface: each call is answered by a function (null gives the default value).
        /// </summary>
        public class Answering : DispatchProxy
        {
            private Func<MethodInfo, object[], object> answer;

            public static T Create<T>(Func<MethodInfo, object[], object> answer)
            {
                // DispatchProxy builds a class implementing T that derives from Answering. The
                // cast goes through object because T is unconstrained.
                T proxy = Create<T, Answering>();
                ((Answering)(object)proxy).answer = answer;
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                object result = answer(targetMethod, args);
                // Returning null for a value-type result would fail when unboxed, so its default
                // is returned instead; a bool method answered with null returns false. Void is
                // excluded because Activator cannot create it.
                if (result == null && targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void))
                {
                    return Activator.CreateInstance(targetMethod.ReturnType);
                }
                return result;
            }
        }
    }
}
