using System;

using UnityEngine;

[Serializable]
public class menucampos
{
	public string name;

	public UnityEngine.Transform pozicija;

	public menucamsubpos[] subPozicija;

	public UnityEngine.GameObject trigger_specifics;

	public UnityEngine.GameObject circles;
}
