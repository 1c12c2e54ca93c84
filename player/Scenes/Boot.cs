// The host's builder of "0_BOOT" (not the game's code): the server check board and the loading screen.
using UnityEngine;

public static partial class Scenes
{
	static void Boot()
	{
		MainCamera();
		GameObject loader = Obj("loader");
		Animator anim = loader.AddComponent<Animator>();

		gunPreviewLoader preview = Add<gunPreviewLoader>("gun_preview", loader);
		preview.guns = new GameObject[] { Prefab("rifle_preview_0"), Prefab("rifle_preview_1"), Prefab("rifle_preview_2") };
		preview.textM = Text("gun_preview_text", loader);

		levelLoader level = Add<levelLoader>("level_loader", loader);
		level.INIT = true;
		level.level = "1_MENU";
		level.anim = anim;
		level.gun_preview = preview;
		level.textInfo = Text("progress_text", loader);
		level.percentageBar = Obj("progress_bar", loader).transform;
		level.percentageBar.localScale = new Vector3(0, 1, 1);
		level.welcomeText = Text("welcome_text", loader);
		level.infomatrixText = Text("info_text", loader);
		level.arrayText = Text("levels_text", loader);

		serverCheck check = Add<serverCheck>("server_check");
		check.anim = anim;
		check.level_loader = level;
		check.gun_preview = preview;
		check.status_info_gui = LampBoard("status_board", check.gameObject, "server:", "name:");
		check.version_info_gui = LampBoard("version_board", check.gameObject, "game version:", "server version:");
		check.board_title = Text("board_title", check.gameObject);
		check.board_text = Text("board_text", check.gameObject);
		check.debug = true;
	}

	static checkGUI LampBoard(string name, GameObject parent, string up, string down)
	{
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
