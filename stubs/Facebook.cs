// Stand-in for the Facebook SDK (Facebook.Unity): sign-in, the graph API, app requests and canvas
// payments. The server's side (the player, friends who play, invitable friends, scores, app
// requests sent) lives in a JSON file that the host names with FB.UseServerFile; picture names in
// it are files beside it. Payments always answer unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string RawResult { get; }
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IAppRequestResult : IResult { }
    public interface IPayResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
    }

    class Result : IGraphResult, ILoginResult, IAppRequestResult, IPayResult
    {
        public string RawResult { get; set; } = "";
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
        public AccessToken AccessToken { get; set; }
        public IDictionary<string, object> ResultDictionary
        {
            get { return RawResult.StartsWith("{") ? (IDictionary<string, object>)Plain(JsonNode.Parse(RawResult)) : null; }
        }
        static object Plain(JsonNode node)
        {
            switch (node)
            {
                case JsonObject o: return o.ToDictionary(p => p.Key, p => Plain(p.Value));
                case JsonArray a: return a.Select(Plain).ToList();
                case JsonValue v when v.GetValueKind() == JsonValueKind.Number:
                    return v.TryGetValue(out long l) ? l : (object)v.GetValue<double>();
                case JsonValue v when v.GetValueKind() == JsonValueKind.String: return v.GetValue<string>();
                case JsonValue v: return v.GetValue<bool>();
                default: return null;
            }
        }
        internal static Result Of(JsonNode body) { return new Result { RawResult = body.ToJsonString() }; }
        internal static Result Failed(string error) { return new Result { Error = error, RawResult = new JsonObject { ["error"] = error }.ToJsonString() }; }
    }

    public static class FB
    {
        static string serverFile;
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>Stand-in call: the host names the server's JSON file; the SDK starts signed out.</summary>
        public static void UseServerFile(string path)
        {
            serverFile = path;
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        static JsonObject Server() { return JsonNode.Parse(File.ReadAllText(serverFile)).AsObject(); }
        static void Save(JsonObject server) { File.WriteAllText(serverFile, server.ToJsonString(new JsonSerializerOptions { WriteIndented = true })); }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// No dialog is shown and the permissions are ignored: any call after Init signs in as the
        /// file's player. The SDK instead asks the user and can answer Cancelled.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Result r;
            if (!IsInitialized) r = Result.Failed("FB.Init must be called first");
            else
            {
                string id = (string)Server()["player"]["id"];
                AccessToken.CurrentAccessToken = new AccessToken { UserId = id };
                r = Result.Of(new JsonObject { ["user_id"] = id, ["access_token"] = "stand-in-" + id });
                r.AccessToken = AccessToken.CurrentAccessToken;
            }
            callback?.Invoke(r);
        }

        static JsonObject Record(JsonNode user, bool withPicture)
        {
            JsonObject record = new JsonObject { ["id"] = (string)user["id"], ["first_name"] = (string)user["first_name"], ["name"] = (string)user["name"] };
            if (withPicture) record["picture"] = new JsonObject { ["data"] = new JsonObject { ["url"] = PictureUrl(user) } };
            return record;
        }
        static string PictureUrl(JsonNode user)
        {
            return new Uri(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(serverFile)), (string)user["picture"])).AbsoluteUri;
        }
        static JsonObject List(IEnumerable<JsonNode> records) { return new JsonObject { ["data"] = new JsonArray(records.ToArray()) }; }

        /// <summary>Answers the graph queries the game makes from the server's file.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // The callback runs before API returns, whereas the SDK answers later, once its web
            // request completes.
            callback?.Invoke(Graph(query, method, formData));
        }

        static Result Graph(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            if (!IsLoggedIn) return Result.Failed("An active access token must be used to query information about the current user.");
            JsonObject server = Server();
            string path = query.TrimStart('/').Split('?')[0];
            string fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7) : "";
            bool pictures = fields.Contains("picture");
            JsonNode player = server["player"];
            List<JsonNode> friends = server["friends"].AsArray().ToList();
            List<JsonNode> everyone = new[] { player }.Concat(friends).Concat(server["invitable"].AsArray()).ToList();
            if (method == HttpMethod.POST && path == "me/scores" && formData != null && formData.ContainsKey("score"))
            {
                server["scores"][(string)player["id"]] = long.Parse(formData["score"]);
                Save(server);
                return Result.Of(new JsonObject { ["success"] = true });
            }
            if (method != HttpMethod.GET) return Result.Failed("Unsupported " + method + " request: " + query);
            if (path == "me") return Result.Of(Record(player, pictures));
            if (path == "me/friends") return Result.Of(List(friends.Select(f => Record(f, pictures))));
            if (path == "me/invitable_friends") return Result.Of(List(server["invitable"].AsArray().Select(f => Record(f, true))));
            if (path.EndsWith("/scores"))
                return Result.Of(List(new[] { player }.Concat(friends)
                    .Where(u => server["scores"][(string)u["id"]] != null)
                    .Select(u => new JsonObject { ["score"] = (long)server["scores"][(string)u["id"]], ["user"] = Record(u, false) })));
            JsonNode owner = everyone.FirstOrDefault(u => path == (string)u["id"] + "/picture" || path == "me/picture" && u == player);
            if (owner != null)
            {
                WWW www = new WWW(PictureUrl(owner));
                if (www.error != null) return Result.Failed(www.error);
                return new Result { Texture = www.texture };
            }
            return Result.Failed("Unsupported get request: " + query);
        }

        /// <summary>Stores the request on the server; a request with no recipients is an error.</summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // filters, excludeIds, maxRecipients and data are ignored here. The SDK passes them to
            // a request dialog, which this stub never shows.
            List<string> recipients = to?.ToList() ?? new List<string>();
            Result r;
            if (!IsLoggedIn) r = Result.Failed("Not logged in");
            else if (recipients.Count == 0) r = Result.Failed("A request needs at least one recipient");
            else
            {
                JsonObject server = Server();
                if (server["requests"] == null) server["requests"] = new JsonArray();
                JsonArray requests = server["requests"].AsArray();
                string id = (requests.Count + 1).ToString();
                requests.Add(new JsonObject { ["id"] = id, ["from"] = AccessToken.CurrentAccessToken.UserId, ["message"] = message, ["title"] = title, ["to"] = new JsonArray(recipients.Select(s => (JsonNode)s).ToArray()) });
                Save(server);
                r = Result.Of(new JsonObject { ["request"] = id, ["to"] = string.Join(",", recipients) });
            }
            callback?.Invoke(r);
        }

        public static class Canvas
        {
            /// <summary>No billing here: every payment answers unpaid.</summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                // Always answers with an error. The SDK instead opens Facebook's payment dialog.
                callback?.Invoke(Result.Failed("Payment for '" + product + "' (" + action + " x" + quantity + ") not completed: unpaid"));
            }
        }
    }
}
