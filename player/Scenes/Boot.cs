// The host's builder of "0_BOOT" (not the game's code): the server check board and the loading screen.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds "0_BOOT". LoaderBoard makes the loader board, and the server check then shares that
	/// board's animator, gun preview and levelLoader. level is set to "1_MENU", the name Register
	/// gives to Menu.
	/// </summary>
	static void Boot()
	{
		MainCamera();
		levelLoader level = LoaderBoard(Obj("loader"));
		level.INIT = true;
		level.level = "1_MENU";

		serverCheck check = Add<serverCheck>("server_check");
		check.anim = level.anim;
		check.level_loader = level;
		check.gun_preview = level.gun_preview;
		// Each lamp board gets its own green and red lamp objects and two captions, one for the
		// upper line and one for the lower. The server check gets two of these boards.
		check.status_info_gui = LampBoard("status_board", check.gameObject, "server:", "name:");
		check.version_info_gui = LampBoard("version_board", check.gameObject, "game version:", "server version:");
		check.board_title = Text("board_title", check.gameObject);
		check.board_text = Text("board_text", check.gameObject);
		check.debug = true;
	}

	static checkGUI LampBoard(string name, GameObject parent, string up, string down)
	{
		// Every part is a child of the board's own object. Each part is named from the board's
		// name: "status_board" yields "status_board_lamp_green", "status_board_up" and so on.
		checkGUI board = Add<checkGUI>(name, parent);
		board.ledlamp_green = Obj(name + "_lamp_green", board.gameObject);
		board.ledlamp_red = Obj(name + "_lamp_red", board.gameObject);
		board.about_up = up;
		board.about_down = down;
		board.info_up = Text(name + "_up", board.gameObject);
		board.info_down = Text(name + "_down", board.gameObject);
		return board;
	}
}
