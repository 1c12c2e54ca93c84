using System;

using UnityEngine;

[Serializable]
public class menucamsubpos
{
	public string name;

	public UnityEngine.Transform pozicija;

	public float travelSpeed = 1f;

	public UnityEngine.GameObject[] switchAddons;
}
