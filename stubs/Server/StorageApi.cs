// Stand-in for the cloud storage the app uploads its logs to (the JSON API's media upload and object list): the
// app's storage setting (MIVALIN_STORAGE) points here by default. Uploads are kept in memory, by bucket, in order.
using System.Collections.Generic;
using System.Linq;
using Shared.MivaLin.Contracts.Google;
using static MivaLin.Server.Program;

namespace MivaLin.Server
{
    public static class StorageApi
    {
        public static void Register(Backend b)
        {
            // a media upload: the token is the one /storage/token/refresh gave the device ("local-" and its own token)
            Map("POST", "/upload/storage/v1/b/*/o", Access.Anyone, r =>
            {
                var header = r.Http.Request.Headers["Authorization"].FirstOrDefault() ?? "";
                if (!header.StartsWith("Bearer local-") || !b.tokens.ContainsKey(header.Substring("Bearer local-".Length).Trim())) throw new ApiError(401, 401, "unauthorized");
                var bucket = r.Http.Request.Path.Value.Split('/')[5];
                var content = r.Raw;   // a media upload's body is the file itself
                if (!b.storage.TryGetValue(bucket, out var objects)) b.storage[bucket] = objects = new List<(string name, string content)>();
                objects.Add((r.Query("name"), content));
                return new UploadFileResponse { bucket = bucket, contentType = "text/plain", size = System.Text.Encoding.UTF8.GetByteCount(content ?? "").ToString() };
            });
            // an object's content (its name URL-encoded, as the JSON API's media download takes it)
            Map("GET", "/storage/v1/b/*/o/*", Access.Anyone, r =>
            {
                var path = r.Http.Request.Path.Value.Split('/');
                b.storage.TryGetValue(path[4], out var objects);
                var name = System.Uri.UnescapeDataString(path[6]);
                return new RawReply(System.Text.Encoding.UTF8.GetBytes((objects ?? new List<(string name, string content)>()).LastOrDefault(o => o.name == name).content ?? ""), "text/plain");
            });
            // what a bucket holds: its objects' names and sizes
            Map("GET", "/storage/v1/b/*/o", Access.Anyone, r =>
            {
                b.storage.TryGetValue(r.Http.Request.Path.Value.Split('/')[4], out var objects);
                return new { items = (objects ?? new List<(string name, string content)>()).Select(o => new { o.name, size = System.Text.Encoding.UTF8.GetByteCount(o.content ?? "").ToString() }) };
            });
        }
    }

    public partial class Backend
    {
        public readonly Dictionary<string, List<(string name, string content)>> storage = new Dictionary<string, List<(string name, string content)>>();
    }
}
