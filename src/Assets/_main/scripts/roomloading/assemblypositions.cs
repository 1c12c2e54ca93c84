/*
 * Serializable arrays of placement transforms, one array per kind of room fixture.
 */
using System;
using UnityEngine;

[Serializable]
public class assemblypositions
{
	public Transform[] lcd_frame;

	public Transform[] target_ob;

	public Transform[] player_monitor;

	public Transform[] hanging_ads;

	public Transform[] table_flag;
}
