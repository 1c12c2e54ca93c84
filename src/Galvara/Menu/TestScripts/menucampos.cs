/*
 * Serializable record grouping a named transform with sub-positions and two GameObjects.
 */
using System;

using UnityEngine;

[Serializable]
public class menucampos
{
	public string name;

	public Transform pozicija;

	public menucamsubpos[] subPozicija;

	public GameObject trigger_specifics;

	public GameObject circles;
}
