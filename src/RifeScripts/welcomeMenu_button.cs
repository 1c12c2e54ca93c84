/*
 * On a click on its collider, passes its configured command string to
 * welcomeMenu.ExecuteButtonCommand.
 */
using System;

using UnityEngine;

[Serializable]
public class welcomeMenu_button : MonoBehaviour
{
	public welcomeMenu wMENU;

	public string command;

	public virtual void OnMouseDown()
	{
		wMENU.ExecuteButtonCommand(command);
	}
}
