// Stand-in for the game's PHP server (not its code): HTTP on loopback, answering the requests that the game's
// own code writes (jsonPRASE, serverCheck, scoreCheck, scoreWriter, tourOperator, specialTour_composition: one
// form field UNITY_json; profileMenu: the legacy PHP_* fields). It keeps accounts, scores and awards, in memory
// or in a JSON file, and computes every answer from what it was sent and what it keeps.
//   dotnet run --project stubs/GameServer [port (80)] [data.json]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Server s = Server.Start(args.Length > 0 ? int.Parse(args[0]) : 80, args.Length > 1 ? args[1] : null);
			Console.WriteLine("SWC game server stand-in at " + s.Prefix + (args.Length > 1 ? ", data in " + args[1] : ", data in memory") + " (Ctrl+C stops)");
			Thread.Sleep(Timeout.Infinite);
		}
	}

	public class Account
	{
		public int id, age, level, pellets, daily_pellets, tournaments_won;
		public string mail, pass, name, country, last_login, date_awarded;
		public List<string> awarded = new List<string>();	// the months ("yyyy-MM") whose monthly final award was given
	}

	public class Score
	{
		public string hall, type, month;	// hall "monthly"/"special"..., type "qualify"/"finale", month "yyyy-MM"
		public int user_id;
		public double score;
	}

	public class Profile	// the first-run front-end's profile (legacy profiler pages)
	{
		public string user_id, nickname, age, country, team_id, created;
	}

	public class Data
	{
		public int next_id = 1;
		public List<Account> accounts = new List<Account>();
		public List<Score> scores = new List<Score>();
		public List<Profile> profiles = new List<Profile>();
	}

	public class Server
	{
		public string Version = "1.4.6";	// the game version it serves (base_server.gameVersion)
		public readonly string Prefix;
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;
		static readonly string[] pages = { "check_server.php", "account.php", "do_action.php", "get_scores.php", "set_scores.php" };
		readonly HttpListener listener = new HttpListener();
		readonly DateTime started = DateTime.Now;
		readonly string file;
		readonly Data data = new Data();
		JsonElement options;
		volatile bool stopped;

		Server(int port, string file)
		{
			Prefix = "http://localhost:" + port + "/swc/";
			this.file = file;
			if (file != null && File.Exists(file)) data = JsonSerializer.Deserialize<Data>(File.ReadAllText(file), json);
		}

		public static Server Start(int port, string file = null)
		{
			Server s = new Server(port, file);
			s.listener.Prefixes.Add(s.Prefix);
			s.listener.Start();
			new Thread(s.Loop) { IsBackground = true }.Start();
			return s;
		}

		public void Stop() { stopped = true; listener.Close(); }

		void Loop()
		{
			while (true)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch (Exception) { return; }
				// a request cut off by Stop is dropped: its body's read or its answer's write is aborted, or its response is disposed
				try { Serve(c); } catch (Exception e) when (stopped && (e is IOException || e is HttpListenerException || e is ObjectDisposedException)) { }
			}
		}

		void Serve(HttpListenerContext c)
		{
			string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
			string answer;
			try { answer = Answer(c.Request.Url.Segments.Last(), HttpUtility.ParseQueryString(body)); }
			catch (Exception e) { answer = Reply("FAIL", "bad request: " + e.Message); }
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(data, json));
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
			c.Response.StatusCode = answer == null ? 404 : 200;
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}

		// the page asked (server.server_path and server_check_path of the persistence prefab) and its command
		string Answer(string page, NameValueCollection form)
		{
			if (page == "profiler_check.php" || page == "profiler.php") return Legacy(page, form);
			if (page == "info.php") return Reply("SUCCESS", "info", "request", form["UNITY_json"] ?? "");
			if (!pages.Contains(page)) return null;
			JsonElement srv = JsonDocument.Parse(form["UNITY_json"] ?? "").RootElement.GetProperty("SERVER");
			options = srv.TryGetProperty("options", out JsonElement o) ? o : default;
			string command = Text(srv, "command");
			switch (page + " " + command)
			{
				case "check_server.php check_server": return CheckServer(Text(srv, "game_version"));
				case "account.php create": return Create();
				case "account.php login": return Login();
				case "do_action.php take_pellets":
				case "do_action.php daily_award":
				case "do_action.php purchase":
				case "do_action.php level_add":
				case "do_action.php monthly_award": return DoAction(command);
				case "get_scores.php get_scores": return GetScores();
				case "get_scores.php check_pass": return CheckPass();
				case "get_scores.php check_awards": return CheckAwards();
			}
			return page == "set_scores.php" ? SetScore(command) : Reply("FAIL", "unknown command: " + command);
		}

		string CheckServer(string gameVersion)
		{
			if (gameVersion != Version) return Reply("FAIL", "server and game versions mismatch!", "server", Version, "game", gameVersion);
			return Reply("SUCCESS", "server is online", "id", "1", "name", "SWC server stand-in", "version", Version, "online", "1",
				"message", data.accounts.Count + " shooters registered", "uptime", (DateTime.Now - started).ToString(@"d\.hh\:mm\:ss"), "date", Now());
		}

		// SECTION accounts
		string Create()
		{
			if (data.accounts.Any(a => Same(a.mail, Opt("mail")) || Same(a.name, Opt("name"))))
				return Reply("FAIL", "That profile name is already in use, please change it");
			Account a = new Account { id = data.next_id++, mail = Opt("mail"), pass = Hash(Opt("pass")), name = Opt("name"), country = Opt("country"),
				age = Int("age"), level = Math.Max(1, Int("level")), pellets = Int("pellets"), daily_pellets = Int("daily_pellets"), last_login = Now(), date_awarded = Now() };
			data.accounts.Add(a);
			return Reply("SUCCESS", "account created for " + a.mail, "id", a.id + "");
		}

		string Login()
		{
			Account a = data.accounts.Find(x => Same(x.mail, Opt("mail")) && x.pass == Hash(Opt("pass")));
			if (a == null) return Reply("FAIL", "wrong e-mail or password");
			a.last_login = Now();
			string month = Month(Opt("for_month")), checkd = "no", deserve = "no", given = "", descrip = "";
			int rank = 0;
			if (Opt("check_bonus") == "yes")
			{
				// the award of the previous month's monthly final: ranks 1-100 are awarded (menuMaster.GO_ProceedWithTournamentAwards)
				rank = Rank(Board("monthly", "finale", month), a.id);
				checkd = "yes";
				deserve = rank >= 1 && rank <= 100 ? "yes" : "no";
				given = rank == 0 ? "NOresult" : a.awarded.Contains(month) ? "awarded" : "NOTawarded";
				descrip = "monthly final " + month + ": " + (rank == 0 ? "no result" : "rank " + rank);
			}
			return Reply("SUCCESS", "welcome back " + a.name, "id", a.id + "", "name", a.name, "age", a.age + "", "country", a.country,
				"level", a.level + "", "pellets", a.pellets + "", "mail", a.mail, "last_login", a.last_login, "date_awarded", a.date_awarded,
				"daily_pellets", a.daily_pellets + "", "AW_CHECKED", checkd, "AW_DESERVE", deserve, "AW_RANKED", rank + "", "AW_GIVEN", given, "AW_DESCRIP", descrip);
		}

		// the game sends the totals it has computed; the server keeps them for the account named by user_id
		string DoAction(string command)
		{
			Account a = data.accounts.Find(x => x.id == Int("user_id"));
			if (a == null) return Reply("FAIL", "unknown user " + Opt("user_id"));
			switch (command)
			{
				case "take_pellets": a.pellets = Int("pellets"); a.daily_pellets = Int("daily_pellets"); break;
				case "daily_award": a.daily_pellets = Int("daily_pellets"); a.date_awarded = Now(); break;
				case "purchase": a.pellets = Int("pellets"); break;
				case "level_add": a.level = Math.Max(a.level, Int("level")); break;
				case "monthly_award":
					if (a.awarded.Contains(Month(Opt("for_month")))) return Reply("FAIL", "award already given for month " + Opt("for_month"));
					a.awarded.Add(Month(Opt("for_month")));
					a.pellets = Int("pellets");
					a.tournaments_won = Int("tournaments_won");
					break;
			}
			return Reply("SUCCESS", command + " done", "id", a.id + "", "level", a.level + "", "pellets", a.pellets + "",
				"daily_pellets", a.daily_pellets + "", "date_awarded", a.date_awarded);
		}

		// SECTION scores (command: the hall; a player keeps the best score of each board)
		string SetScore(string hall)
		{
			double score = double.Parse(Opt("score").Replace(',', '.'), inv);
			Score old = data.scores.Find(s => s.hall == hall && s.type == Opt("type") && s.month == Month(Opt("month")) && s.user_id == Int("user_id"));
			if (old == null) data.scores.Add(old = new Score { hall = hall, type = Opt("type"), month = Month(Opt("month")), user_id = Int("user_id"), score = score });
			old.score = Math.Max(old.score, score);
			return Reply("SUCCESS", "score saved", "rank", Rank(Board(hall, old.type, old.month), old.user_id) + "");
		}

		// "initial": the monthly and special boards, qualify of for_month and final of finale_month
		string GetScores()
		{
			Stopwatch took = Stopwatch.StartNew();
			int uid = Int("user_id"), limit = Int("list_limit");
			string q = Month(Opt("for_month")), f = Month(Opt("finale_month"));
			object[] mq = Rows("monthly", "qualify", q, uid, limit), mf = Rows("monthly", "finale", f, uid, limit);
			object[] sq = Rows("special", "qualify", q, uid, limit), sf = Rows("special", "finale", f, uid, limit);
			return Reply("SUCCESS", "scores", "MQ", mq, "MF", mf, "SQ", sq, "SF", sf, "date", Now(), "time_took", took.Elapsed.TotalSeconds.ToString("F3", inv));
		}

		// code 0: no qualification score that month; 1: within with_limit, final not shot; 2: beyond the limit; 3: final shot
		string CheckPass()
		{
			string hall = Opt("type"), month = Month(Opt("for_month"));
			int uid = Int("user_id"), limit = Int("with_limit"), rank = Rank(Board(hall, "qualify", month), uid);
			if (Rank(Board(hall, "finale", month), uid) > 0) return Reply("SUCCESS", "final of " + month + " already shot", "code", "3");
			if (rank == 0) return Reply("SUCCESS", "no qualification score in " + month, "code", "0");
			if (rank <= limit) return Reply("SUCCESS", "qualified for the final, rank " + rank, "code", "1");
			return Reply("SUCCESS", "not qualified, rank " + rank + " of " + limit, "code", "2");
		}

		// code 0: no final score that month; 1: ranked 1-100, award not given; 2: ranked beyond 100; 3: award given
		string CheckAwards()
		{
			string month = Month(Opt("for_month"));
			Account a = data.accounts.Find(x => x.id == Int("user_id"));
			int rank = Rank(Board(Opt("type"), "finale", month), Int("user_id"));
			if (rank == 0 || a == null) return Reply("SUCCESS", "no final score in " + month, "code", "0");
			if (a.awarded.Contains(month)) return Reply("SUCCESS", "award for " + month + " already given", "code", "3");
			return rank <= 100 ? Reply("SUCCESS", "award for rank " + rank, "code", "1") : Reply("SUCCESS", "rank " + rank + ", no award", "code", "2");
		}

		List<Score> Board(string hall, string type, string month)
		{
			return data.scores.Where(s => s.hall == hall && s.type == type && s.month == month).OrderByDescending(s => s.score).ToList();
		}

		static int Rank(List<Score> board, int uid) { return board.FindIndex(s => s.user_id == uid) + 1; }

		// the asking player's own row first ("null" score when none), then the list up to the limit
		object[] Rows(string hall, string type, string month, int uid, int limit)
		{
			List<Score> board = Board(hall, type, month);
			int own = Rank(board, uid);
			List<object> rows = new List<object> { Row(uid, own > 0 ? board[own - 1].score.ToString("F1", inv) : "null", own) };
			for (int i = 0; i < board.Count && i < limit; i++) rows.Add(Row(board[i].user_id, board[i].score.ToString("F1", inv), i + 1));
			return rows.ToArray();
		}

		Dictionary<string, string> Row(int uid, string score, int rank)
		{
			Account a = data.accounts.Find(x => x.id == uid);
			return new Dictionary<string, string> { ["name"] = a?.name ?? "", ["country"] = a?.country ?? "", ["score"] = score, ["rank"] = rank + "" };
		}

		// SECTION the first-run front-end's legacy pages: PHP_* fields, plain-text answers (profileMenu)
		string Legacy(string page, NameValueCollection f)
		{
			if (f["PHP_gameVersion"] != Version) return "BadGameVersion:" + Version;
			string uid = f["PHP_user_id"];
			Profile p = data.profiles.Find(x => x.user_id == uid);
			switch (page + " " + f["PHP_action"])
			{
				case "profiler_check.php check": return (p == null ? "CANCREATE:" : "ISCREATED:") + uid;
				case "profiler_check.php fetch":
					// lines as profileMenu.ShowLoadedProfile reads them: [0] name, [2] country, [10] team
					return p == null ? "ERROR:no profile for user " + uid : "SUCCESS:" + string.Join("\n", p.nickname, p.age, p.country, p.user_id, p.created, "", "", "", "", "", p.team_id);
				case "profiler.php addprofile":
					if (data.profiles.Any(x => x.nickname == f["PHP_nickname"] && x.user_id != uid)) return "USEREXISTS:" + f["PHP_nickname"];
					if (p == null) data.profiles.Add(p = new Profile { user_id = uid, created = DateTime.Now.ToString("yyyy-MM-dd", inv) });
					p.nickname = f["PHP_nickname"]; p.age = f["PHP_age"]; p.country = f["PHP_country"]; p.team_id = f["PHP_team_id"];
					return "PROFILECREATED:" + uid;
			}
			return "ERROR:unknown action " + f["PHP_action"];
		}

		// SECTION helpers
		static string Reply(string operation, string reason, params object[] pairs)
		{
			Dictionary<string, object> d = new Dictionary<string, object> { ["operation"] = operation, ["reason"] = reason };
			for (int i = 0; i + 1 < pairs.Length; i += 2) d[(string)pairs[i]] = pairs[i + 1];
			return JsonSerializer.Serialize(d);
		}

		static string Text(JsonElement e, string key)
		{
			return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v) ? v.ToString() : "";
		}

		string Opt(string key) { return Text(options, key); }
		int Int(string key) { int.TryParse(Opt(key), out int v); return v; }
		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
		static string Hash(string pass) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(pass))); }
		static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", inv); }

		// the game names a month only by its number: the latest such month, this one or before
		static string Month(string m)
		{
			int n = int.Parse(m);
			DateTime now = DateTime.Now;
			return (n <= now.Month ? now.Year : now.Year - 1) + "-" + n.ToString("00");
		}
	}
}
