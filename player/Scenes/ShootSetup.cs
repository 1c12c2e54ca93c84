// The host's builder of the range's setup camera and camera tuner (not the game's code), called by the "2_SHOOT"
// builder: the setup camera (stimungCam, keys "b" home and "s") with its six places, the triggers that move it
// (positionTrigger; the raycaster that sent them "Raycasted" is not in the project: the player's `send` stands for
// it), the sight inserts (ciljnikChanger), the precision lines (precisionGUI), and the camera fine-tuner
// (camFinetuner) on the shooting camera.
using UnityEngine;

public static partial class Scenes
{
	static void ShootSetup(gamemaster gm, gunMovement gun, GameObject target)
	{
		GameObject rig = Obj("stimung");
		stimungCam sc = rig.AddComponent<stimungCam>();
		sc.anim = rig.AddComponent<Animator>();
		sc.sc = rig.AddComponent<stimungChanger>();
		sc.sc.upSprite = Sprite("stimung_up", rig);
		sc.sc.downSprite = Sprite("stimung_down", rig);
		sc.cam_1 = Add<Camera>("stimung_camera", rig);
		sc.cam_2 = Add<Camera>("stimung_camera_2", sc.cam_1.gameObject);
		sc.kamera = sc.cam_1.transform;
		sc.kamera.localPosition = new Vector3(0, 0.1f, -0.5f);
		sc.triggers = Obj("stimung_triggers", rig);
		sc.GUIrings = Obj("stimung_rings", rig);

		// home, loading (opens the rifle), rear sight, precision, front sight, overview ("s")
		string[] places = { "pogled", "punjenje", "ciljnik_straga", "preciznost", "ciljnik_sprijeda", "stimung" };
		float[] fov = { 36, 30, 27, 20, 27, 50 };
		sc.positions = new positiones[places.Length];
		sc.spritekeeper = new SpriteRenderer[4];
		for (int i = 0; i < places.Length; i++)
		{
			positiones p = sc.positions[i] = new positiones { name = places[i], pozicija = Obj("stimung_" + places[i], rig).transform, dof = fov[i], call = "", call_home = "" };
			p.pozicija.localPosition = i == 0 ? sc.kamera.localPosition : new Vector3(0.1f * (i - 3), 0.05f, -0.1f * i);
			if (i < 1 || i > 4) continue;
			p.whichCollider = Trigger("stimung_to_" + places[i], sc.triggers, rig, i);
			p.oneSprite = sc.spritekeeper[i - 1] = Sprite("stimung_ring_" + places[i], sc.GUIrings);
			p.dissablecollider = i > 1;	// the loading trigger stays: a second touch closes the rifle again
		}
		sc.positions[1].call = "OtvoriPunjenje";
		sc.positions[1].call_home = "ZatvoriPunjenje";
		sc.positions[5].dissablecolliders = true;

		ciljnikChanger cc = Add<ciljnikChanger>("ciljnik", rig);
		cc.ciljnici = new GameObject[3];
		for (int i = 0; i < 3; i++) cc.ciljnici[i] = Obj("ciljnik_" + (i + 1), cc.gameObject, null, false);
		cc.nextSprite = Sprite("ciljnik_next_sprite", Trigger("ciljnik_next", cc.gameObject, cc.gameObject, 1));
		cc.prevSprite = Sprite("ciljnik_prev_sprite", Trigger("ciljnik_prev", cc.gameObject, cc.gameObject, 0));
		cc.back_1_collider = Trigger("ciljnik_back_1", cc.gameObject, rig, 0);
		cc.back_1_sprite = Sprite("ciljnik_back_1_sprite", cc.gameObject).gameObject;
		cc.back_2_collider = Trigger("ciljnik_back_2", cc.gameObject, rig, 0);
		cc.back_2_sprite = Sprite("ciljnik_back_2_sprite", cc.gameObject).gameObject;
		cc.normalMat = new Material { name = "nishan_normal" };
		cc.xrayMat = new Material { name = "nishan_xray" };
		cc.nishan = Add<MeshRenderer>("nishan", cc.gameObject).gameObject;
		sc.ciljnikgui = cc;

		precisionGUI pg = Add<precisionGUI>("precision_gui", rig);
		pg.horizontalLine = Sprite("precision_horizontal", pg.gameObject).transform;
		pg.verticalLine = Sprite("precision_vertical", pg.gameObject).transform;
		pg.centerfor = Sprite("precision_center", pg.gameObject).transform;
		pg.spritekeeper = new[] { pg.horizontalLine.GetComponent<SpriteRenderer>(), pg.verticalLine.GetComponent<SpriteRenderer>(), pg.centerfor.GetComponent<SpriteRenderer>() };
		sc.precisiongui = pg;

		camFinetuner ft = Add<camFinetuner>("cam_finetuner");
		ft.cam_ob = gm.shooting_cam;
		ft.cam = gm.shooting_cam.GetComponent<Camera>();
		ft.gun_movement = gun;
		ft.GUIaddon = gun.bar.gameObject;
		ft.target_look = gun.target_look.gameObject;
		ft.meta = target;
	}

	// a touch target that sends its changer ChangePosition(to) when it is raycasted
	static GameObject Trigger(string name, GameObject parent, GameObject changer, int to)
	{
		positionTrigger t = Button(name, parent).AddComponent<positionTrigger>();
		t.changer = changer;
		t.trigerToPos = to;
		return t.gameObject;
	}
}
