// Stand-in for the MivaLin back-end server: an HTTP server on 127.0.0.1 that answers every endpoint the app's
// service agents call (CoreServiceUrlProvider), in memory, with the app's own contract classes and JSON settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Shared;
using Shared.MivaLin.Json;

namespace MivaLin.Server
{
    /// <summary>Who may call an endpoint: anyone, a signed-in device (or operator), or an operator (admin token).</summary>
    public enum Access { Anyone, Device, Operator }

    /// <summary>An error the app reacts to: HTTP status plus the header code SmartException(BaseResponse) reads.</summary>
    public class ApiError : Exception
    {
        public int Http, Code; public string Description;
        /// <summary><paramref name="description"/>: the text under the title, when it differs from the message (the title).</summary>
        public ApiError(int http, int code, string message, string description = null) : base(message) { Http = http; Code = code; Description = description ?? message; }
    }

    /// <summary>A reply that is not JSON (invoice, images, scale reset).</summary>
    public class RawReply
    {
        public byte[] Bytes; public string ContentType;
        public RawReply(byte[] bytes, string contentType) { Bytes = bytes; ContentType = contentType; }
    }

    /// <summary>One request as the handlers see it.</summary>
    public class Req
    {
        public HttpContext Http; public string Raw; public JToken Body; public Session Session;
        public T As<T>() => Body == null || Body.Type == JTokenType.Null ? default : Body.ToObject<T>(Json.Reader);
        public string Str(string name) => Body?.Type == JTokenType.Object ? (string)Body[name] : null;
        public long? Long(string name) => Body?.Type == JTokenType.Object && Body[name] != null && Body[name].Type != JTokenType.Null ? (long?)Body[name] : null;
        public string Query(string name) => Http.Request.Query[name].FirstOrDefault();
        public long QueryLong(string name) => long.TryParse(Query(name), out var v) ? v : throw new ApiError(200, 202, "order does not exist");
    }

    /// <summary>The app's JSON: its SmartJsonSettings (the "@c" subtype discriminator); requests are read with
    /// non-public setters too, as the contracts set most members in their constructors or through private setters.</summary>
    public static class Json
    {
        public static readonly JsonSerializerSettings Settings = new SmartJsonSettings().getSettings();
        public static readonly JsonSerializer Writer = JsonSerializer.Create(Settings);
        public static readonly JsonSerializer Reader = JsonSerializer.Create(Readable(new SmartJsonSettings().getSettings()));

        static JsonSerializerSettings Readable(JsonSerializerSettings s) { s.ContractResolver = new PrivateSetterResolver(); return s; }

        class PrivateSetterResolver : DefaultContractResolver
        {
            // a contract with several constructors and none without parameters is made empty and then filled
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && contract.OverrideCreator == null && objectType.GetConstructors().Length > 1)
                    contract.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                return contract;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (!property.Writable && member is PropertyInfo info && info.GetSetMethod(true) != null) property.Writable = true;
                return property;
            }
        }

        public static string Write(object value) => JsonConvert.SerializeObject(value, Settings);
    }

    public static class Program
    {
        public const int DefaultPort = 5080;
        static readonly Dictionary<string, (Access access, Func<Req, object> handler)> routes = new Dictionary<string, (Access, Func<Req, object>)>();

        public static void Map(string method, string path, Access access, Func<Req, object> handler) => routes[method + " " + path.TrimEnd('/')] = (access, handler);

        public static void Main(string[] args) => Build(args).Run();

        /// <summary>Builds the server: --urls (default http://127.0.0.1:5080) and --data (default seed.json beside it).</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:" + DefaultPort);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var dataFile = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            var app = builder.Build();
            var log = app.Services.GetService(typeof(ILogger<Backend>)) as ILogger;
            var backend = new Backend(dataFile, new Push(log));
            routes.Clear();
            ShopperApi.Register(backend);
            OrderApi.Register(backend);
            AdminApi.Register(backend);
            SamplingApi.Register(backend);
            StorageApi.Register(backend);
            app.Run(ctx => Dispatch(ctx, backend, log));
            app.Lifetime.ApplicationStopping.Register(backend.push.Dispose);   // the RabbitMQ connection closes with the server
            return app;
        }

        static async Task Dispatch(HttpContext ctx, Backend backend, ILogger log)
        {
            var key = ctx.Request.Method + " " + ctx.Request.Path.Value.TrimEnd('/');
            // a path is found as it is, with its last segment as "*", with the one before the last as "*" (…/b/*/o), or with both
            // as "*" and one between them (…/b/*/o/*)
            if (!routes.TryGetValue(key, out var route) && !routes.TryGetValue(key.Substring(0, Math.Max(0, key.LastIndexOf('/'))) + "/*", out route)
                && !routes.TryGetValue(System.Text.RegularExpressions.Regex.Replace(key, "/[^/]+(/[^/]+)$", "/*$1"), out route)
                && !routes.TryGetValue(System.Text.RegularExpressions.Regex.Replace(key, "/[^/]+(/[^/]+)/[^/]+$", "/*$1/*"), out route))
            {
                // unknown endpoint: empty 404, which the app turns into 80404 and its legacy fallback
                ctx.Response.StatusCode = 404;
                return;
            }
            if (DateTime.UtcNow < backend.networkDownUntil && key != "POST /net/down") { ctx.Abort(); return; }
            var req = new Req { Http = ctx };
            object reply;
            try
            {
                using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8)) req.Raw = await reader.ReadToEndAsync();
                try { req.Body = string.IsNullOrWhiteSpace(req.Raw) ? null : JToken.Parse(req.Raw); }
                catch (JsonException) { req.Body = new JValue(req.Raw); }   // the customer validation posts unquoted text
                lock (backend)
                {
                    req.Session = backend.Authorize(ctx.Request.Headers["Authorization"].FirstOrDefault(), route.access);
                    reply = route.handler(req);
                }
            }
            catch (ApiError e)
            {
                ctx.Response.StatusCode = e.Http;
                await WriteJson(ctx, Error(e.Code, e.Message, e.Description));
                return;
            }
            catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidCastException || e is ArgumentException)
            {
                log?.LogWarning("{0}: bad request: {1}", key, e.Message);
                ctx.Response.StatusCode = 406;   // the app turns it into 80406
                return;
            }
            if (reply is RawReply raw)
            {
                ctx.Response.ContentType = raw.ContentType;
                await ctx.Response.Body.WriteAsync(raw.Bytes, 0, raw.Bytes.Length);
                return;
            }
            if (reply is BaseResponse response && response.header == null) response.header = new ResponseHeader { status = ResponseStatus.Ok };
            await WriteJson(ctx, reply ?? new JObject());
        }

        /// <summary>The error body: a BaseResponse whose header carries status Error, the code and a message.</summary>
        public static BaseResponse Error(int code, string message, string description = null) =>
            new BaseResponse { header = new ResponseHeader { status = ResponseStatus.Error, code = code, level = ExceptionLevel.Error, message = message, description = description ?? message } };

        static Task WriteJson(HttpContext ctx, object value)
        {
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(Json.Write(value));
        }
    }
}
