// The host's builder of "PS3_MENU" (not the game's code): the PS3 build's menu, a camera rail of its own scene
// (camMenuChanger moves the main camera with iTween between three places: the gun shop, the suit, the exit with
// the books and the corridor, whose end loads "2_SHOOT" straight away), with its 3D back/next buttons
// (menuButton3D), the idle camera swim (cameraSwim) and the suit colour menu. The rail's sub-position triggers
// are not in the project (triggerInMenu keeps their main_pos/subs_pos but drives the room's animator now): the
// player's `call` stands for them.
using UnityEngine;

public static partial class Scenes
{
	static void MenuRail()
	{
		cameraSwim swim = Add<cameraSwim>("camera_swim");
		swim.speed = 0.25f;
		swim.range = 0.02f;
		Camera cam = MainCamera(swim.gameObject);

		camMenuChanger rail = Add<camMenuChanger>("ps3_camera_rail");
		rail.AUTOSTART = true;
		rail.camOverlay = Sprite("rail_overlay", cam.gameObject);
		rail.backgroundSoundSource = rail.gameObject.AddComponent<AudioSource>();
		rail.backgroundSoundLevel = 0.8f;
		rail.LOADING_indicator = Obj("loading_indicator", cam.gameObject, null, false);
		rail.LOADING_textMesh = Text("loading_text", rail.LOADING_indicator);
		rail.SUIT_colormenu = SuitColorMenu().gameObject;
		rail.NAVbuttons = Obj("rail_nav", cam.gameObject, null, false);
		foreach (string nav in new[] { "_back", "_next" })
			Button(nav, rail.NAVbuttons).AddComponent<menuButton3D>().CAM_CHANGER = rail;

		// the places, left to right as `_next` goes, each with its close-ups: the suit is 1/1, the books 2/2,
		// the corridor 2/3 and its end 2/4
		string[] places = { "gunshop", "customize", "exit" };
		string[][] subs = { new[] { "gun_rack" }, new[] { "suit_view", "suit_edit" }, new[] { "door", "shelf", "books", "corridor", "corridor_end" } };
		rail.camPozitions = new menucampos[3];
		for (int i = 0; i < 3; i++)
		{
			menucampos p = rail.camPozitions[i] = new menucampos { name = places[i], pozicija = RailPoint("rail_" + places[i], new Vector3(3 * i - 3, 1.6f, 0), 90 * i - 90) };
			p.trigger_specifics = Obj("rail_triggers_" + places[i], p.pozicija.gameObject);
			p.subPozicija = new menucamsubpos[subs[i].Length];
			for (int j = 0; j < subs[i].Length; j++)
				p.subPozicija[j] = new menucamsubpos { name = subs[i][j], pozicija = RailPoint("rail_" + subs[i][j], p.pozicija.position + p.pozicija.forward * (j + 1), 90 * i - 90) };
		}
	}

	static Transform RailPoint(string name, Vector3 position, float turn)
	{
		Transform t = Obj(name).transform;
		t.position = position;
		t.rotation = Quaternion.Euler(0, turn, 0);
		return t;
	}
}
