/*
 * Serializable record tying a room's names to its prefab and reference object.
 */
using System;
using UnityEngine;

[Serializable]
public class instroomdata
{
	public string ime;

	public string ime_objekta;

	public GameObject ref_object;

	public GameObject prefab_obj;
}
