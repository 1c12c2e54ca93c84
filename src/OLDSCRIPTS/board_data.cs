/*
 * Serializable data: a welcome message with a default set by the constructor, plus an array of
 * score entries whose fields are all strings.
 */
using System;

using UnityEngine;

[Serializable]
public class board_data
{
	public string welcome_message;
	public score_entry[] score_list;
	
	public board_data ()
	{
		welcome_message = "WELCOME!!PLAYERNAME ....";
	}
}

[Serializable]
public class score_entry
{
	public string player_id;
	public string player_name;
	public string score;
}
