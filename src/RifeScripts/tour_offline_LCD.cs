using System;

using UnityEngine;

/// <summary>
/// LCD_leaderboard writes these texts when no score list can be shown.
/// </summary>
[Serializable]
public class tour_offline_LCD : MonoBehaviour
{
	public TextMesh title_name;
	public TextMesh title_date;
	public TextMesh main_message;

	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
	}
}
