/*
 * Switches a row of LED_gunLevel lamps together, either all at once or so that a leading run of
 * them is lit.
 */
using System;
using UnityEngine;

[Serializable]
public class LED_gunLevels : MonoBehaviour
{
	public LED_gunLevel[] vleha;

	public virtual void Start()
	{
	}

	/// <summary>
	/// Indices 0 to lvl-1 go online and the rest offline; for example lvl 2 lights indices 0 and 1,
	/// while lvl 0 or less leaves every lamp offline.
	/// </summary>
	public virtual void SetAccordingTo_LEVEL(int lvl)
	{
		for (int i = 0; i < this.vleha.Length; i++)
		{
			if (i <= lvl - 1)
			{
				this.vleha[i].SetOnline();
			}
			else
			{
				this.vleha[i].SetOffline();
			}
		}
	}

	public virtual void SetAllTo_ONLINE()
	{
		for (int i = 0; i < this.vleha.Length; i++)
		{
			this.vleha[i].SetOnline();
		}
	}

	public virtual void SetAllTo_OFFLINE()
	{
		for (int i = 0; i < this.vleha.Length; i++)
		{
			this.vleha[i].SetOffline();
		}
	}
}
