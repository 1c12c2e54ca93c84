/*
 * Plain serializable rifle stats record, including precission and handling floats, with no logic.
 */
using System;

[Serializable]
public class gun_stats {
	public int id;
	public string model;
	public int level;
	public int length;
	public float weight;
	public float precission;
	public float handling;
}
