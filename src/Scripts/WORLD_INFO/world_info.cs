/*
 * Continent list created empty, plus a separate continents count; no logic.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class world_info {
	public int continents;
	public List<continent_info> continent;

	public world_info() {
		continent = new List<continent_info>();
	}
}
