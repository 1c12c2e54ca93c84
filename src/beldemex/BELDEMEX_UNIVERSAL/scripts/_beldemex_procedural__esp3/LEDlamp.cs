/*
 * Holds a green and a red lamp object; Start, TunOn and TurnOff have empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class LEDlamp : MonoBehaviour 
{
	public GameObject greenLamp;
	public GameObject redLamp;

	public virtual void Start()
	{
	}

	public virtual void TunOn()
	{
	}

	public virtual void TurnOff()
	{
	}
}
