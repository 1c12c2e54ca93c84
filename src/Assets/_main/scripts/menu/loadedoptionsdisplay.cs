/*
 * Serializable grouping of a profile object and its name, country and team text fields.
 */
using System;
using UnityEngine;

[Serializable]
public class loadedoptionsdisplay
{
	public GameObject LoadedProfileObject;

	public TextMesh LoadedProfile_name;

	public TextMesh LoadedProfile_country;

	public TextMesh LoadedProfil_team;
}
