/*
 * Receives command strings from welcomeMenu_button clicks. Only "agree" has an effect, calling
 * ProceedToAccountCreation on main; any other command is only logged.
 */
using System;

using UnityEngine;

[Serializable]
public class welcomeMenu : MonoBehaviour
{
	public GAME_INIT main;
	
	// Use this for initialization
	public virtual void Start ()
	{	
	
	}
	
	public virtual void ExecuteButtonCommand(string comm)
	{
		switch ( comm )
		{
			case "agree":
			{
				main.ProceedToAccountCreation();
			}
			break;
			default:
				Debug.Log("unknown command bro!");
			break;
		}
	}
}
