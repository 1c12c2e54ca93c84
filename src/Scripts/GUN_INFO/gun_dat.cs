/*
 * Plain serializable description of one rifle: id, names, level, size, weight, web fields and
 * price.
 */
using System;

[Serializable]
public class gun_dat {
	public int id;
	public string name;
	public string model;
	public int level;
	public string level_name;
	public int length;
	public float weight;
	public string weblink;
	public string web_image;
	public float price;
}
