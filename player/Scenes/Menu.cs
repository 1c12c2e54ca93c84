// The host's builder of "1_MENU" (not the game's code): the menu room.
using UnityEngine;

public static partial class Scenes
{
	static void Menu()
	{
		MainCamera();
	}
}
