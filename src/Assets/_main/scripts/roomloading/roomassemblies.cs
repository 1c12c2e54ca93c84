/*
 * Serializable set of fixture prefabs that shootingGallery_manager spawns at a room's placement
 * transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class roomassemblies
{
	public GameObject lcd_frame;

	public GameObject target_ob;

	public GameObject player_monitor;

	public GameObject default_monitor;

	public GameObject hanging_ads;

	public GameObject table_flag;
}
