// Stand-in for the game's server: the endpoints that the game calls under
// ServerConstants.GAME_SERVER_URL, served by an HttpListener on 127.0.0.1 only. Each user's game
// state is a JSON object in <data folder>/users/<udid>.json; what the social, rss and leaderboard
// requests send is kept in <data folder>/shared.json. Replies use the envelope the callers parse:
// {"Required":{"status":1,"time":<unix s>},"Response":{"data":{...}}}.
// Started with a clock (the player's simulated one), its time is that clock's seconds added to real
// time at the start plus the lead over real time that the last run left in <data folder>/clock.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		const string ParamsMissing = "REQUEST_PARAMS_MISSING";
		const string UserNotFound = "USER_NOT_FOUND";

		readonly HttpListener listener;
		readonly string folder;
		readonly JsonObject shared;
		readonly string clockFile;

		/// <summary>The base URL to put in ServerConstants.GAME_SERVER_URL: "http://127.0.0.1:PORT/api/".</summary>
		public string Url { get; }

		/// <summary>The server's clock in Unix seconds (real time unless a clock is given or a test sets it).</summary>
		public Func<long> Now = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		/// <summary>Starts the server; with clock (seconds from 0 now) its time goes on from where the last run of dataFolder left it.</summary>
		public static Server Start(string dataFolder, Func<double> clock = null)
		{
			return new Server(dataFolder, clock);
		}

		Server(string dataFolder, Func<double> clock)
		{
			folder = dataFolder;
			Directory.CreateDirectory(Path.Combine(folder, "users"));
			if (clock != null) {
				clockFile = Path.Combine(folder, "clock");
				long start = Now() + (File.Exists(clockFile) ? long.Parse(File.ReadAllText(clockFile)) : 0);
				Now = () => start + (long)clock();
			}
			string sharedFile = Path.Combine(folder, "shared.json");
			shared = File.Exists(sharedFile) ? JsonNode.Parse(File.ReadAllText(sharedFile)).AsObject() : new JsonObject();
			for (int tries = 0; ; tries++) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				var l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try {
					l.Start();
					listener = l;
					Url = "http://127.0.0.1:" + port + "/api/";
					break;
				} catch (HttpListenerException) when (tries < 20) {
					l.Close();
				}
			}
			new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
		}

		public void Dispose()
		{
			// The lead over real time, never below 0, for the next run (once: a second Dispose finds the listener closed).
			if (clockFile != null && listener.IsListening) File.WriteAllText(clockFile, Math.Max(0, Now() - DateTimeOffset.UtcNow.ToUnixTimeSeconds()).ToString());
			listener.Close();
		}

		void Serve()
		{
			while (true) {
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; } // closed
				int code = 200;
				string reply;
				try {
					reply = Handle(ctx.Request);
					if (reply == null) { code = 404; reply = "not found"; }
				} catch (Exception e) {
					Console.Error.WriteLine("GameServer: " + ctx.Request.RawUrl + ": " + e.GetType().Name + ": " + e.Message);
					code = 500;
					reply = "exception";
				}
				try {
					byte[] bytes = Encoding.UTF8.GetBytes(reply);
					ctx.Response.StatusCode = code;
					ctx.Response.ContentType = "application/json; charset=utf-8";
					ctx.Response.ContentLength64 = bytes.Length;
					ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
					ctx.Response.Close();
				} catch (Exception) { }
			}
		}

		// Returns the reply body, or null for an unknown path (404).
		string Handle(HttpListenerRequest req)
		{
			string path = req.Url.AbsolutePath;
			if (!path.StartsWith("/api/")) return null;
			path = path.Substring(5);
			NameValueCollection q = HttpUtility.ParseQueryString(req.Url.Query);
			string body;
			using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			string reply;
			lock (shared) {
				reply = Route(path, q, body);
				File.WriteAllText(Path.Combine(folder, "shared.json"), shared.ToJsonString());
			}
			return reply;
		}

		string Route(string path, NameValueCollection q, string body)
		{
			string uid = q["udid"] ?? q["user_id"];
			switch (path) {
			case "server_time":
				return new JsonObject { ["Required"] = Required(), ["Response"] = new JsonObject { ["time"] = Now() } }.ToJsonString();
			case "appstart": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonObject state = Load(uid);
				if (state == null) {
					// A new user with the values of UserModel.createNewUser: those that differ from the defaults of populateModelFromServer.
					state = new JsonObject { ["gameUser"] = new JsonObject { ["stashState"] = 1, ["user_next_cid"] = 1 } };
					Save(uid, state);
				}
				JsonObject data = View(uid, state);
				data["notify_rss_item_sold"] = RssItems().Any(i => Str(i["user_id"]) == uid && Str(i["status"]) == "2");
				Map("sold_notice").Remove(uid);
				return Reply(data);
			}
			case "get_friend_gamestate": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonObject state = Load(uid);
				if (state == null) return UserNotFound;
				if (q["myid"] != uid) {
					JsonObject stats = Obj(state, "user_stats");
					stats["max_user_visit"] = Int(stats["max_user_visit"]) + 1;
					Save(uid, state);
				}
				return Reply(View(uid, state));
			}
			case "update/gamestate": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonObject delta = JsonNode.Parse(body).AsObject();
				JsonObject state = Load(uid) ?? new JsonObject { ["gameUser"] = new JsonObject() };
				if (delta["put_data"] is JsonObject put) {
					foreach (var (key, value) in put.ToList()) {
						if (key == "grid_objs" && value is JsonObject grid) {
							foreach (var (k, v) in grid.ToList()) Put(state, k, v);
						} else {
							Put(state, key, value);
						}
					}
				}
				if (delta["delete_data"] is JsonObject del) {
					foreach (var (key, value) in del) {
						if (value is JsonArray gone && state[key] is JsonArray list) {
							var cids = gone.Select(Cid).ToList();
							foreach (JsonNode item in list.ToList()) {
								if (cids.Contains(Cid(item))) list.Remove(item);
							}
						}
					}
				}
				Save(uid, state);
				// The reply reports what others did since the last update: a sale, helped boat orders and trees.
				var data = new JsonObject { ["notify_rss_item_sold"] = Map("sold_notice").Remove(uid) };
				JsonObject helped = Obj(Map("helped"), uid);
				foreach (var (kind, key) in new[] { ("boats", "helped_boats_id"), ("trees", "helped_trees_id") }) {
					if (helped[kind] is JsonArray ids && ids.Count > 0) data[key] = ids.DeepClone();
				}
				Map("helped").Remove(uid);
				return Reply(data);
			}
			case "port_gamestate": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				var state = new JsonObject();
				foreach (var (key, value) in JsonNode.Parse(body).AsObject()) Put(state, key, value);
				if (!(state["gameUser"] is JsonObject)) state["gameUser"] = new JsonObject();
				Save(uid, state);
				return Reply(new JsonObject());
			}
			case "transfer_gamestate": {
				string from = q["from_udid"], to = q["to_udid"];
				if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to)) return ParamsMissing;
				Save(to, Load(from) ?? new JsonObject { ["gameUser"] = new JsonObject() });
				return Reply(new JsonObject());
			}
			case "connect_to_facebook": {
				string id = q["facebook_id"];
				if (string.IsNullOrEmpty(id)) return ParamsMissing;
				JsonObject user = Load(id)?["gameUser"] as JsonObject;
				return Reply(new JsonObject { ["facebook_level"] = Int(user?["level"]), ["user_name"] = Str(user?["name"]) ?? "" });
			}

			case "social/post_friends":
			case "social/follow_user": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonArray list = Arr(Obj(Map("social"), uid), path == "social/post_friends" ? "friends" : "follows");
				foreach (JsonNode f in (JsonNode.Parse(body)["friends"] as JsonArray) ?? new JsonArray()) {
					string id = Str(f["user_id"]);
					foreach (JsonNode old in list.Where(o => Str(o["friendId"]) == id).ToList()) list.Remove(old);
					list.Add(new JsonObject { ["friendId"] = id, ["friendName"] = Str(f["user_name"]) });
				}
				return Reply(new JsonObject());
			}
			case "social/unfollow_user": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonArray list = Arr(Obj(Map("social"), uid), "follows");
				var ids = ((JsonNode.Parse(body)["friendIds"] as JsonArray) ?? new JsonArray()).Select(Str).ToList();
				foreach (JsonNode old in list.Where(o => ids.Contains(Str(o["friendId"]))).ToList()) list.Remove(old);
				return Reply(new JsonObject());
			}
			case "social/get_social_connects": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonObject mine = Obj(Map("social"), uid);
				var followers = new JsonArray();
				foreach (var (other, entry) in Map("social")) {
					if (other != uid && entry["follows"] is JsonArray f && f.Any(o => Str(o["friendId"]) == uid)) {
						followers.Add(new JsonObject { ["friendId"] = other, ["friendName"] = Str(Load(other)?["gameUser"]?["name"]) ?? "" });
					}
				}
				return Reply(new JsonObject {
					["friends"] = Connects(Arr(mine, "friends")),
					["whomIFollow"] = Connects(Arr(mine, "follows")),
					["whoFollowMe"] = Connects(followers),
				});
			}
			case "social/helped_friend": {
				string owner = q["friend_id"];
				if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(owner)) return ParamsMissing;
				string kind = q["tree"] == "1" ? "trees" : "boats";
				Arr(Obj(Map("helped"), owner), kind).Add(new JsonObject { ["item_index"] = Int(q["item_index"]), ["friendId"] = uid });
				return Reply(new JsonObject());
			}
			case "social/gift_sent_to_friend_id": {
				string to = q["friend_id"];
				if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(to)) return ParamsMissing;
				Arr(Map("gifts"), to).Add(new JsonObject { ["friend_id"] = uid, ["friend_name"] = q["user_name"] ?? "" });
				return Reply(new JsonObject());
			}
			case "social/helped_gift_list":
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				return Reply(new JsonObject { ["gifts"] = Arr(Map("gifts"), uid).DeepClone() });
			case "social/claim_all_gifts": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				JsonNode claimed = Arr(Map("gifts"), uid).DeepClone();
				Map("gifts").Remove(uid);
				return Reply(new JsonObject { ["gifts"] = claimed });
			}

			case "rss/put_item_on_sale": {
				JsonObject item = JsonNode.Parse(body).AsObject();
				JsonArray items = RssItems();
				foreach (JsonNode old in items.Where(o => Str(o["user_id"]) == Str(item["user_id"]) && Cid(o) == Cid(item)).ToList()) items.Remove(old);
				items.Add(item);
				return Reply(item.DeepClone());
			}
			case "rss/update_item_to_featured": {
				JsonNode item = FindRss(q["cid"], null);
				if (item == null) return null;
				item["is_featured"] = 1;
				return Reply(item.DeepClone());
			}
			case "rss/delete_item": {
				JsonNode item = FindRss(q["cid"], null);
				if (item == null) return null;
				RssItems().Remove(item);
				return Reply(new JsonObject());
			}
			case "rss/purchase_item": {
				string buyer = q["buyer_id"] ?? "";
				JsonNode item = FindRss(q["cid"], buyer);
				if (item == null) return null;
				item["status"] = 2;
				item["buyer_id"] = buyer;
				item["buyer_name"] = q["buyer_name"] ?? "";
				string seller = Str(item["user_id"]);
				Map("sold_notice")[seller] = true;
				JsonObject state = Load(seller);
				if (state != null) {
					JsonObject stats = Obj(state, "user_stats");
					stats["max_rss_revenue"] = Int(stats["max_rss_revenue"]) + Int(item["price"]);
					Save(seller, state);
				}
				return Reply(item.DeepClone());
			}
			case "rss/get_user_sale_items":
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				return Reply(new JsonObject { ["rssItems"] = new JsonArray(RssItems().Where(i => Str(i["user_id"]) == uid).Select(i => i.DeepClone()).ToArray()) });
			case "rss/get_news_paper_ads":
				// The newspaper shows the featured items that other users have on sale.
				return Reply(new JsonObject { ["newsPaperAds"] = new JsonArray(RssItems().Where(i => Str(i["user_id"]) != uid && Str(i["status"]) == "1"
					&& (Str(i["is_featured"]) == "1" || Str(i["is_featured"]) == "true")).Select(i => i.DeepClone()).ToArray()) });

			case "leaderboard/put/score": {
				if (string.IsNullOrEmpty(uid)) return ParamsMissing;
				// Each shipped boat's medals add to the user's score.
				JsonObject entry = Obj(Map("scores"), uid);
				entry["user_id"] = uid;
				entry["user_name"] = q["user_name"] ?? "";
				entry["user_level"] = Int(q["user_level"]);
				entry["score"] = Int(entry["score"]) + Int(q["score"]);
				return Reply(entry.DeepClone());
			}
			case "leaderboard/get/topscore": {
				List<JsonNode> all = Ranked(Map("scores").Select(p => p.Value));
				int rank = all.FindIndex(e => Str(e["user_id"]) == uid) + 1;
				return Reply(new JsonObject {
					["top_scores"] = new JsonArray(all.Take(100).Select(e => e.DeepClone()).ToArray()),
					["my_score"] = new JsonObject { ["score"] = Int(Map("scores")[uid ?? ""]?["score"]) },
					["myrank"] = rank,
				});
			}
			case "leaderboard/get/friend_score": {
				var ids = ((JsonNode.Parse(body)["facebookIds"] as JsonArray) ?? new JsonArray()).Select(Str).Append(uid).Distinct();
				List<JsonNode> friends = Ranked(ids.Where(id => id != null && Map("scores")[id] != null).Select(id => Map("scores")[id]));
				return Reply(new JsonObject {
					["friends_score"] = new JsonArray(friends.Select(e => e.DeepClone()).ToArray()),
					["my_score"] = new JsonObject { ["score"] = Int(Map("scores")[uid ?? ""]?["score"]) },
				});
			}
			}
			return null;
		}

		// Puts one key of put_data into the state. Lists of objects are merged by cid; the lists and
		// objects that the game sends as JSON text (achievements, boatOrders, mysteryBox) replace the
		// stored value whole; plane_delev_count adds to user_stats.
		void Put(JsonObject state, string key, JsonNode value)
		{
			bool wasText = false;
			if (value is JsonValue text && text.TryGetValue(out string s)) {
				try { value = JsonNode.Parse(s); wasText = true; } catch (JsonException) { }
			}
			if (key == "plane_delev_count") {
				JsonObject stats = Obj(state, "user_stats");
				stats["max_plane_delev"] = Int(stats["max_plane_delev"]) + Int(value);
				return;
			}
			if (key == "specialOffer" && value is JsonArray offers) {
				// Sent as a list of the one offer keyed by cid; appstart hands it back as an object.
				value = offers.Count > 0 ? offers[offers.Count - 1] : null;
			}
			if (!wasText && value is JsonArray items && state[key] is JsonArray stored) {
				foreach (JsonNode item in items) {
					string cid = Cid(item);
					int at = cid == null ? -1 : stored.ToList().FindIndex(o => Cid(o) == cid);
					if (at >= 0) stored[at] = item?.DeepClone();
					else stored.Add(item?.DeepClone());
				}
			} else {
				state[key] = value?.DeepClone();
			}
		}

		// The state as appstart and get_friend_gamestate send it, with the user's follower count.
		JsonObject View(string uid, JsonObject state)
		{
			JsonObject data = state.DeepClone().AsObject();
			data["follower_count"] = Map("social").Count(p => p.Key != uid && p.Value["follows"] is JsonArray f && f.Any(o => Str(o["friendId"]) == uid));
			return data;
		}

		JsonArray Connects(JsonArray list)
		{
			return new JsonArray(list.Select(f => (JsonNode)new JsonObject {
				["friendId"] = Str(f["friendId"]),
				["friendName"] = Str(f["friendName"]),
				["isNeedHelp"] = NeedsHelp(Str(f["friendId"])),
			}).ToArray());
		}

		// A user needs help while a boat order or a tree of theirs is put on help.
		bool NeedsHelp(string uid)
		{
			JsonObject state = Load(uid);
			if (state == null) return false;
			return new[] { "boatOrders", "trees" }.Any(k => state[k] is JsonArray list && list.Any(o => Str(o?["isPutOnHelp"]) == "1"));
		}

		// The item on sale with this cid (the last one listed). A buyer only finds an unsold item of another user.
		JsonNode FindRss(string cid, string buyer)
		{
			return RssItems().LastOrDefault(i => Cid(i) == cid && (buyer == null || (Str(i["user_id"]) != buyer && Str(i["status"]) != "2")));
		}

		static List<JsonNode> Ranked(IEnumerable<JsonNode> entries)
		{
			return entries.OrderByDescending(e => Int(e["score"])).ToList();
		}

		string Reply(JsonNode data)
		{
			return new JsonObject { ["Required"] = Required(), ["Response"] = new JsonObject { ["status"] = 1, ["data"] = data } }.ToJsonString();
		}

		JsonObject Required()
		{
			return new JsonObject { ["status"] = 1, ["time"] = Now() };
		}

		JsonArray RssItems()
		{
			return Arr(shared, "rss");
		}

		JsonObject Map(string name)
		{
			return Obj(shared, name);
		}

		static JsonObject Obj(JsonObject parent, string key)
		{
			if (!(parent[key] is JsonObject o)) parent[key] = o = new JsonObject();
			return o;
		}

		static JsonArray Arr(JsonObject parent, string key)
		{
			if (!(parent[key] is JsonArray a)) parent[key] = a = new JsonArray();
			return a;
		}

		static string Cid(JsonNode item)
		{
			return item is JsonObject o && o["cid"] != null ? Str(o["cid"]) : null;
		}

		static string Str(JsonNode node)
		{
			if (node == null) return null;
			return node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString();
		}

		static int Int(JsonNode node)
		{
			return Int(Str(node));
		}

		static int Int(string s)
		{
			return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? (int)d : 0;
		}

		string UserFile(string uid)
		{
			return Path.Combine(folder, "users", Uri.EscapeDataString(uid) + ".json");
		}

		JsonObject Load(string uid)
		{
			string file = UserFile(uid);
			return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : null;
		}

		void Save(string uid, JsonObject state)
		{
			File.WriteAllText(UserFile(uid), state.ToJsonString());
		}
	}
}
