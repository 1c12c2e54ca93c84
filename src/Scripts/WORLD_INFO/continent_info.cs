/*
 * One continent's name, a countries count, and a country list created empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class continent_info {
	public string name;
	public int countries;
	public List<country_info> country;

	public continent_info() {
		country = new List<country_info>();
	}
}
