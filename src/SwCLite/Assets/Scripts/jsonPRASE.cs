/*
 * Builds each request to the game server as JSON text: a SERVER object with the key, game name,
 * game version, a command and its options. It also turns the server's answers back into string
 * arrays or leaderboard data. Every Compose method passes its command and a flat name/value list
 * to ComposeServerJSON, which writes each value as a JSON string, and only option values go
 * through EscapeForJSON. The Decompose methods name the fields they want and read them through
 * GetValue, so a missing key gives an empty string instead of an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

//composes the JSON requests for the game server and decomposes its answers
[Serializable]
public class jsonPRASE {

	public bool debug = false;

	//SECTION //COMPOSE (requests, in the form serverCheck and scoreWriter write them)

	public virtual string ComposeServerJSON(base_server srv, string command, string[] options) {
		string json = "{\n";
		json += "\t\"SERVER\":{\n";
		json += "\t\t\"hash\":\"" + srv.serverKEY + "\",\n";
		json += "\t\t\"game_name\":\"" + srv.gameName + "\",\n";
		json += "\t\t\"game_version\":\"" + srv.gameVersion + "\",\n";
		json += "\t\t\"command\":\"" + command + "\",\n";
		json += "\t\t\"options\":{\n";
		// options is read in pairs, name then value, and the comma is written only while another
		// pair follows. For {"mail","a","pass","b"}, mail gets a comma and pass ends the object;
		// an empty array gives "options":{}.
		for (int i = 0; i + 1 < options.Length; i += 2) {
			json += "\t\t\t\"" + options[i] + "\":\"" + EscapeForJSON(options[i + 1]) + "\"" + (i + 2 < options.Length ? ",\n" : "\n");
		}
		json += "\t\t}\n";
		json += "\t}\n";
		json += "}";
		return json;
	}

	public virtual string ComposeUserManagementJSON(base_server srv, base_savefile sf, string command) {
		// Numbers are turned into text with "" + so the server gets every option as a JSON string,
		// e.g. age 30 as "30".
		return ComposeServerJSON(srv, command, new string[]{
			"user_id", "" + sf.PLAYER_ID,
			"mail", sf.PLAYER_MAIL,
			"pass", sf.PLAYER_PASS,
			"name", sf.PLAYER_NAME,
			"age", "" + sf.PLAYER_AGE,
			"country", sf.PLAYER_COUNTRY,
			"level", "" + sf.PLAYER_LEVEL,
			"pellets", "" + sf.PLAYER_PELLETS,
			"daily_pellets", "" + sf.DAILY_PELLETS});
	}

	public virtual string ComposeUserLoginJSON(base_server srv, base_savefile sf, string command, string check_bonus, int prev_month, int rank_max) {
		return ComposeServerJSON(srv, command, new string[]{
			"mail", sf.PLAYER_MAIL,
			"pass", sf.PLAYER_PASS,
			"check_bonus", check_bonus,
			"for_month", "" + prev_month,
			"with_limit", "" + rank_max});
	}

	public virtual string ComposePlayerLevelAdd(base_server srv, base_savefile sf) {
		return ComposeServerJSON(srv, "level_add", new string[]{
			"user_id", "" + sf.PLAYER_ID,
			"mail", sf.PLAYER_MAIL,
			"level", "" + sf.PLAYER_LEVEL});
	}

	public virtual string ComposeAwarded(base_server srv, base_savefile sf) {
		return ComposeServerJSON(srv, "daily_award", new string[]{
			"user_id", "" + sf.PLAYER_ID,
			"mail", sf.PLAYER_MAIL,
			"daily_pellets", "" + sf.DAILY_PELLETS});
	}

	public virtual string ComposeMonthlyTournamentAwarded(base_server srv, base_savefile sf) {
		return ComposeServerJSON(srv, "monthly_award", new string[]{
			"user_id", "" + sf.PLAYER_ID,
			"mail", sf.PLAYER_MAIL,
			"for_month", "" + srv.GetPreviousMonth(),
			"rank", "" + sf.AW_RANKED,
			"pellets", "" + sf.PLAYER_PELLETS,
			"tournaments_won", "" + sf.TOURNAMENTS_WON});
	}

	public virtual string ComposePurchased(base_server srv, base_savefile sf) {
		return ComposeServerJSON(srv, "purchase", new string[]{
			"user_id", "" + sf.PLAYER_ID,
			"mail", sf.PLAYER_MAIL,
			"pellets", "" + sf.PLAYER_PELLETS});
	}

	public virtual string ComposePelletTake(base_server srv, base_savefile sf) {
		return ComposeServerJSON(srv, "take_pellets", new string[]{
			"user_id", "" + sf.PLAYER_ID,
			"mail", sf.PLAYER_MAIL,
			"pellets", "" + sf.PLAYER_PELLETS,
			"daily_pellets", "" + sf.DAILY_PELLETS});
	}

	//a text as it goes between the quotes of a JSON value (a name or password may hold a quote or backslash)
	public virtual string EscapeForJSON(string txt) {
		// Backslashes are doubled before quotes are escaped, because in the other order the
		// backslash added before each quote would be doubled as well. Example: a"b\ becomes
		// a\"b\\. A null txt becomes an empty string through the "" + concatenation.
		return ("" + txt).Replace("\\", "\\\\").Replace("\"", "\\\"");
	}

	//SECTION //DECOMPOSE (answers: {"operation":"SUCCESS"|"FAIL","reason":"...", ...})

	public virtual string[] DecomposeUserCreate(string msg) {
		return DecomposeAnswer(msg, new string[]{"id"});
	}

	public virtual string[] DecomposeUserLogin(string msg) {
		return DecomposeAnswer(msg, new string[]{"id", "name", "age", "country", "level", "pellets", "mail", "last_login", "date_awarded", "daily_pellets",
			"AW_CHECKED", "AW_DESERVE", "AW_RANKED", "AW_GIVEN", "AW_DESCRIP"});
	}

	public virtual string[] DecomposeUserDelete(string msg) {
		return DecomposeAnswer(msg, new string[]{"id"});
	}

	public virtual string[] Decompose_TournamentPass(string msg) {
		return DecomposeAnswer(msg, new string[]{"code"});
	}

	//[0] operation, [1] reason, then the named fields in order ("" where the answer has none)
	public virtual string[] DecomposeAnswer(string msg, string[] fields) {
		// Two slots come before the fields, for operation and reason, and all start empty, so a
		// missing key still leaves a full array. Example: DecomposeUserLogin asks for 15 fields
		// and gets 17 strings, with id at [2] and AW_DESCRIP at [16].
		string[] ret = new string[fields.Length + 2];
		for (int i = 0; i < ret.Length; i++) {
			ret[i] = string.Empty;
		}
		JsonData N;
		try {
			N = JsonMapper.ToObject(msg);
		} catch (Exception e) {
			Dbg("answer is not JSON: " + e.Message);
			// A text that is not JSON gives "ERROR" in [0] and the raw text in [1], which a caller
			// can tell apart from the server's own FAIL answer.
			ret[0] = "ERROR";
			ret[1] = msg;
			return ret;
		}
		ret[0] = GetValue(N, "operation");
		ret[1] = GetValue(N, "reason");
		for (int i = 0; i < fields.Length; i++) {
			ret[i + 2] = GetValue(N, fields[i]);
		}
		return ret;
	}

	public virtual _leaderboard_data DecomposeINITLeaderboard_JSON(string msg) {
		_leaderboard_data data = new _leaderboard_data();
		// Unlike DecomposeAnswer, a parse failure is not caught here and reaches the caller.
		JsonData N = JsonMapper.ToObject(msg);

		data.MQ_board = DecomposeBoard(N, "MQ");
		data.MF_board = DecomposeBoard(N, "MF");
		data.SQ_board = DecomposeBoard(N, "SQ");
		data.SF_board = DecomposeBoard(N, "SF");
		data.MQ_entries = data.MQ_board.Length;
		data.MF_entries = data.MF_board.Length;
		data.SQ_entries = data.SQ_board.Length;
		data.SF_entries = data.SF_board.Length;
		// A missing or unreadable time_took leaves 0, as TryParse sets its out value to 0 on
		// failure.
		float.TryParse(GetValue(N, "time_took"), out data.time_took);
		data.captured_string = GetValue(N, "date");
		// captured_date is the local time of decoding, while captured_string keeps the server's
		// own date text.
		data.captured_date = DateTime.Now;
		data.cached = false;

		Dbg("leaderboards: MQ " + data.MQ_entries + ", MF " + data.MF_entries + ", SQ " + data.SQ_entries + ", SF " + data.SF_entries);
		return data;
	}

	//the player's own row comes first, then the list
	public virtual _Leaderboard_detail[] DecomposeBoard(JsonData N, string board) {
		// A missing board, or one that is not an array, gives an empty array, so its entries count
		// becomes 0 rather than an error.
		if (!N.IsObject || !N.Keys.Contains(board) || !N[board].IsArray) {
			return new _Leaderboard_detail[0];
		}
		JsonData rows = N[board];
		_Leaderboard_detail[] ret = new _Leaderboard_detail[rows.Count];
		for (int i = 0; i < rows.Count; i++) {
			ret[i] = new _Leaderboard_detail();
			ret[i].name = GetValue(rows[i], "name");
			ret[i].country = GetValue(rows[i], "country");
			ret[i].score = GetValue(rows[i], "score");
			// A rank that is missing or not a whole number leaves 0.
			int.TryParse(GetValue(rows[i], "rank"), out ret[i].rank);
		}
		return ret;
	}

	public virtual string GetValue(JsonData N, string key) {
		if (N.IsObject && N.Keys.Contains(key)) {
			// For a number this gives its text as well, so callers parse numeric fields
			// themselves; N that is not an object gives an empty string.
			return N[key].ToString();
		}
		return string.Empty;
	}

	public virtual void Dbg(string msg) {
		if (debug) {
			Debug.Log("<color=blue>jsonPRASE</color>: " + msg);
		}
	}
}
