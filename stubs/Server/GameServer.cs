// Stand-in for the game's server: matchmaking against recorded games, saving a played match, the
// tournament leaderboard and its awards, plus the plain pages the game checks connectivity, its
// pictures and its public IP with. It listens on loopback only and routes on the last path segment.
// Every reply is computed from the request and the data file beside it (data.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
	/// <summary>A blank 1 x 1 PNG, the reply for a picture path.</summary>
	static readonly byte[] blankPng = Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	TcpListener listener;
	public JsonObject data;
	HashSet<string> claimed = new HashSet<string> ();
	public List<Dictionary<string, string>> savedGames = new List<Dictionary<string, string>> ();
	public int port;

	public static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args [0]) : 8765;
		GameServer server = Start (port);
		Console.WriteLine ("Game server stand-in on http://127.0.0.1:" + server.port);
		Thread.Sleep (Timeout.Infinite);
	}

	/// <summary>Starts listening on 127.0.0.1; port 0 picks a free one.</summary>
	public static GameServer Start (int port)
	{
		var server = new GameServer ();
		server.data = JsonNode.Parse (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "data.json"))).AsObject ();
		server.listener = new TcpListener (IPAddress.Loopback, port);
		server.listener.Start ();
		server.port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
		new Thread (server.Accept) { IsBackground = true }.Start ();
		return server;
	}

	public void Stop () { listener.Stop (); }

	void Accept ()
	{
		while (true) {
			TcpClient client;
			try { client = listener.AcceptTcpClient (); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
			new Thread (() => Handle (client)) { IsBackground = true }.Start ();
		}
	}

	void Handle (TcpClient client)
	{
		using (client) {
			NetworkStream stream = client.GetStream ();
			string head = ReadHead (stream);
			string[] requestLine = head.Split ("\r\n") [0].Split (' ');
			var headers = head.Split ("\r\n").Skip (1).Where (l => l.Contains (':'))
				.ToDictionary (l => l.Substring (0, l.IndexOf (':')).Trim ().ToLowerInvariant (), l => l.Substring (l.IndexOf (':') + 1).Trim ());
			int length = headers.TryGetValue ("content-length", out string cl) ? int.Parse (cl) : 0;
			var body = new byte[length];
			for (int read = 0; read < length;) read += stream.Read (body, read, length - read);

			// A proxy-form request carries the whole URL; a direct one only its path.
			string target = requestLine [1];
			Uri uri = target.StartsWith ("http") ? new Uri (target) : new Uri ("http://" + (headers.TryGetValue ("host", out string h) ? h : "localhost") + target);
			Dictionary<string, string> form = Parse (uri.Query.TrimStart ('?'));
			foreach (var pair in Parse (Encoding.UTF8.GetString (body))) form [pair.Key] = pair.Value;

			byte[] reply;
			string type = "text/html";
			lock (this) {
				if (uri.AbsolutePath.EndsWith (".png") || uri.AbsolutePath.EndsWith (".jpg")) {
					// Every picture path gets the same blank 1 x 1 image, and a .jpg path is also
					// sent as image/png, whereas a real picture host answers with the stored
					// picture.
					reply = blankPng;
					type = "image/png";
				} else {
					reply = Encoding.UTF8.GetBytes (Route (uri, form, ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString ()));
				}
			}
			byte[] header = Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Type: " + type + "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write (header);
			stream.Write (reply);
		}
	}

	static string ReadHead (NetworkStream stream)
	{
		var head = new StringBuilder ();
		while (!head.ToString ().EndsWith ("\r\n\r\n")) {
			int b = stream.ReadByte ();
			if (b < 0) break;
			head.Append ((char)b);
		}
		return head.ToString ();
	}

	static Dictionary<string, string> Parse (string encoded)
	{
		var values = new Dictionary<string, string> ();
		foreach (string pair in encoded.Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split ('=', 2);
			values [WebUtility.UrlDecode (kv [0])] = kv.Length > 1 ? WebUtility.UrlDecode (kv [1]) : "";
		}
		return values;
	}

	string Route (Uri uri, Dictionary<string, string> form, string caller)
	{
		string Field (string name) { return form.TryGetValue (name, out string v) ? v : ""; }
		switch (uri.Segments.Last ()) {
		case "gamerequestv2.php": return MatchRequest (Field ("playername"), Field ("userid"), int.TryParse (Field ("noofopponents"), out int n) ? n : 1);
		case "savegamev2.php": return SaveGame (form);
		case "leaderboardrequest.php": return Leaderboard (Field ("userid"));
		case "collectaward.php": return CollectAward (Field ("userid"), Field ("tournamentid"));
		}
		// The stub reports the address the connection came from, which is always a loopback
		// address because the listener binds only to loopback, whereas a public IP-check page
		// reports the caller's public address.
		if (uri.Host.StartsWith ("checkip")) return "<html><head><title>Current IP Check</title></head><body>Current IP Address: " + caller + "</body></html>";
		return "<html><body>Game server stand-in</body></html>";
	}

	IEnumerable<JsonNode> Games { get { return data ["games"].AsArray (); } }

	string CountryCodeOf (string userid)
	{
		JsonNode own = Games.LastOrDefault (g => (string)g ["userid"] == userid);
		return own == null ? "US" : (string)own ["countrycode"];
	}

	/// <summary>The most recent recorded games of other users, one a rival.</summary>
	string MatchRequest (string playername, string userid, int opponents)
	{
		if (playername == "" || userid == "") return "nullerror";
		List<JsonNode> others = Games.Where (g => (string)g ["userid"] != userid).Reverse ().Take (opponents).ToList ();
		if (others.Count < opponents) return "nomatches";
		var reply = new JsonArray ();
		foreach (JsonNode g in others) {
			var entry = new JsonObject {
				["gameid"] = (string)g ["gameid"], ["opponentname"] = (string)g ["name"],
				["opponentcountry"] = (string)g ["country"], ["opponentcountrycode"] = (string)g ["countrycode"],
				["opponentprofilepic"] = (string)g ["profilepic"], ["opponentplaneid"] = (int)g ["planeid"],
				["missileshit"] = (int)g ["missileshit"], ["totaldeaths"] = (int)g ["totaldeaths"],
				["playercountrycode"] = CountryCodeOf (userid), ["finalscore"] = (int)g ["finalscore"],
			};
			JsonArray secs = g ["secs"].AsArray ();
			for (int i = 0; i < 60; i++) entry ["sec" + (i + 1)] = (int)secs [i];
			reply.Add (entry);
		}
		return reply.ToJsonString ();
	}

	/// <summary>Records the match so later requests can be matched against it.</summary>
	string SaveGame (Dictionary<string, string> form)
	{
		savedGames.Add (form);
		string Field (string name) { return form.TryGetValue (name, out string v) ? v : ""; }
		int Number (string name) { return int.TryParse (Field (name), out int v) ? v : 0; }
		var secs = new JsonArray ();
		for (int i = 1; i <= 60; i++) secs.Add (Number (i + "sec"));
		string code = CountryCodeOf (Field ("userid"));
		data ["games"].AsArray ().Add (new JsonObject {
			["gameid"] = (1000 + savedGames.Count).ToString (), ["userid"] = Field ("userid"), ["name"] = Field ("playername"),
			["country"] = code, ["countrycode"] = code, ["planeid"] = Number ("planeid"), ["finalscore"] = Number ("finalscore"),
			["missileshit"] = Number ("missileshit"), ["totaldeaths"] = Number ("totaldeaths"), ["profilepic"] = Field ("profilepic"), ["secs"] = secs,
		});
		return "saved";
	}

	/// <summary>
	/// The requester's unclaimed award first, then the global ranking and the ranking of the
	/// requester's country, best score first.
	/// </summary>
	string Leaderboard (string userid)
	{
		if (userid == "") return "nullerror";
		JsonObject tournament = data ["tournament"].AsObject ();
		List<JsonNode> scores = tournament ["scores"].AsArray ().OrderByDescending (s => (int)s ["finalscore"]).ToList ();
		if (scores.Count == 0) return "norecords";
		var rows = new JsonArray ();
		JsonNode award = Award (userid, null);
		if (award != null) {
			rows.Add (new JsonObject {
				["award"] = "yes", ["rank"] = (int)award ["rank"], ["userid"] = userid, ["winnings"] = (int)award ["winnings"],
				["tournamenttype"] = (string)award ["tournamenttype"], ["tournamentid"] = (string)award ["tournamentid"],
			});
		}
		JsonNode own = scores.FirstOrDefault (s => (string)s ["userid"] == userid);
		string country = own == null ? null : (string)own ["country"];
		AddRanking (rows, scores, "global", userid, tournament);
		AddRanking (rows, scores.Where (s => (string)s ["country"] == country).ToList (), "country", userid, tournament);
		return rows.ToJsonString ();
	}

	static void AddRanking (JsonArray rows, List<JsonNode> scores, string type, string userid, JsonObject tournament)
	{
		JsonArray prizes = tournament ["prizes"].AsArray ();
		for (int i = 0; i < scores.Count; i++) {
			rows.Add (new JsonObject {
				["award"] = "no", ["rank"] = i + 1, ["name"] = (string)scores [i] ["name"], ["userid"] = (string)scores [i] ["userid"],
				["country"] = (string)scores [i] ["country"], ["planeid"] = (int)scores [i] ["planeid"], ["finalscore"] = (int)scores [i] ["finalscore"],
				["resets"] = (string)tournament ["resets"], ["winnings"] = type == "global" && i < prizes.Count ? (int)prizes [i] : 0,
				["tournamenttype"] = type, ["tournamentid"] = (string)tournament ["tournamentid"],
				["player"] = (string)scores [i] ["userid"] == userid ? "yes" : "no",
			});
		}
	}

	JsonNode Award (string userid, string tournamentid)
	{
		return data ["awards"].AsArray ().FirstOrDefault (a => (string)a ["userid"] == userid
			&& (tournamentid == null || (string)a ["tournamentid"] == tournamentid)
			&& !claimed.Contains (userid + "/" + (string)a ["tournamentid"]));
	}

	string CollectAward (string userid, string tournamentid)
	{
		JsonNode award = Award (userid, tournamentid);
		if (award == null) return "updateerror";
		claimed.Add (userid + "/" + tournamentid);
		return "done";
	}
}
