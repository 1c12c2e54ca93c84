/*
 * Serializable record holding a named transform, a travel speed and a GameObject array.
 */
using System;

using UnityEngine;

[Serializable]
public class menucamsubpos
{
	public string name;

	public Transform pozicija;

	public float travelSpeed = 1f;

	public GameObject[] switchAddons;
}
