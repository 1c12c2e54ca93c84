/*
 * Plain serialisable record describing one tournament, with every field, dates and levels
 * included, kept as text; the constructor fills each field with a fixed default value.
 */
using System;

[Serializable]
public class base_tournament{
	public string version;
	public string game;
	public string type;
	public string title;
	public string description;
	public string image_link;
	public string start_date;
	public string end_date;
	public string entry_level;
	public string entry_specific;
	public string award_id;

	public base_tournament(){
		version = "0.0";
		game = "shooting_mode";
		type = "Tournament";
		title = "Anshutz Special Tour";
		description = "A short test tournament";
		image_link = "http://local/img/tour_001.png";
		start_date = "11.03.2015";
		end_date = "12.03.2015";
		entry_level = "1";
		entry_specific = "0";
		award_id = "0";
	}
}
