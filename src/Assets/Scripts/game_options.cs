using UnityEngine;

[System.Serializable]
public class game_options {
	public achievement[] player_levels;		//level name and the score it needs
	public int daily_pellets;
	public int monthly_first_three;
	public int monthly_rest_hundred;
	public Vector2 match_time;				//minutes in x
	public Vector2 finale_match_time;
	public Vector2 warmup_time;
}
