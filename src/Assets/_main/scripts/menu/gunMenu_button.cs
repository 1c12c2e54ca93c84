/*
 * Forwards a click on its collider to the gunMenu as the integer command set on this component.
 */
using System;
using UnityEngine;

[Serializable]
public class gunMenu_button : MonoBehaviour
{
	public gunMenu GM;

	public int command;

	public virtual void OnMouseDown()
	{
		Debug.Log("executing command: [" + this.command + "] on " + this.GM.gameObject.name);
		this.GM.ExecuteButtonCommand(this.command);
	}
}
