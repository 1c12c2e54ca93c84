/*
 * Plain serializable pair of a country id and its name.
 */
using System;

[Serializable]
public class country_info {
	public int id;
	public string name;
}
