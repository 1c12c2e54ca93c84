/*
 * Serializable record for one gun slot on the menu board, holding its level, purchase and zoom
 * flags and scene objects.
 */
using System;
using UnityEngine;

[Serializable]
public class gpos
{
	public string name;

	public Transform position_onBoard;

	public int level;

	public bool purchased;

	public bool available;

	public string price;

	public bool can_zoom;

	public GameObject gun_model;

	public GameObject gun_sprite;

	public Transform flag_position;
}
