/*
 * Serializable leaderboard payload with four board arrays (monthly and special qualification and
 * finale, under the MQ, MF, SQ and SF prefixes), their entry counts and capture metadata.
 */
using System;

using UnityEngine;
/// <summary>
/// Json class.
/// </summary>
[Serializable]
public class _leaderboard_data
{
	public int MQ_entries;
	public int MF_entries;
	public int SQ_entries;
	public int SF_entries;
	public float time_took;
	public _Leaderboard_detail [] MQ_board;
	public _Leaderboard_detail [] MF_board;
	public _Leaderboard_detail [] SQ_board;
	public _Leaderboard_detail [] SF_board;

	public DateTime captured_date;
	public string captured_string;
	public bool cached;
}

[Serializable]
public class _Leaderboard_detail
{
	public string name;
	public string country;
	public string score;
	public int rank;
}
