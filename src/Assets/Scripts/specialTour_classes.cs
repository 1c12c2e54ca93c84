/*
 * Serializable data holders edited in the inspector. tinfo and tour_elementos carry a tournament's
 * month, year, start and end days and finale length. barcolore holds the four day-bar colors.
 * barmarks holds the marker objects, their texts and the x offsets that specialTour_BAR subtracts
 * when placing them.
 */
using UnityEngine;
using System;
[System.Serializable]
public class monthindicator{
	public bool indicator;
	public TextMesh indicator_text;
}
[System.Serializable]
public class tinfo{
	public int start_day;
	public int end_day;
	public int finale_days;
	public int month;
	public int year;
}

[System.Serializable]
public class barcolore{
	public Color classic;
	public Color tourday;
	public Color finlday;
	public Color mayday;
}

[System.Serializable]
public class barmarks{
	public GameObject startmark;
	public float s_offset = 0.36f;
	public TextMesh s_text;
	public GameObject endmark;
	public float e_offset = 0.62f;
	public TextMesh e_text;
	public GameObject finalmark;
	public float f_offset = 0.23f;
	public TextMesh f_text;
	public TextMesh button_text;
}
[System.Serializable]
public class tour_elementos{
	public string name;
	public GameObject logo;
	public GameObject rifle;
	public int month;
	public int start_day;
	public int end_day;
	public int finale;
	public int pellets;
	public int year;
}
