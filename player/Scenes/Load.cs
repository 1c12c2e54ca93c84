// The host's builder of "3_LOAD" (not the game's code): the loading screen between the menu and the range, with
// its title, the shooter's level texts, the progress bar and a random rifle preview.
using UnityEngine;

public static partial class Scenes
{
	static void Load()
	{
		MainCamera();
		RangeLang();
		GameObject loader = Obj("loader");
		Ref(Text("loader_title", loader).gameObject.AddComponent<LocalizeTextMesh>(), "translationLocation", "TaskUpdate.LoaderTitle");
		LoaderBoard(loader);
	}

	// the loader board of "0_BOOT" and "3_LOAD": levelLoader with its texts, progress bar and rifle preview
	static levelLoader LoaderBoard(GameObject loader)
	{
		gunPreviewLoader preview = Add<gunPreviewLoader>("gun_preview", loader);
		preview.guns = new GameObject[] { Prefab("rifle_preview_0"), Prefab("rifle_preview_1"), Prefab("rifle_preview_2") };
		preview.textM = Text("gun_preview_text", loader);

		levelLoader level = Add<levelLoader>("level_loader", loader);
		level.anim = loader.AddComponent<Animator>();
		level.gun_preview = preview;
		level.textInfo = Text("progress_text", loader);
		level.percentageBar = Obj("progress_bar", loader).transform;
		level.percentageBar.localScale = new Vector3(0, 1, 1);
		level.welcomeText = Text("welcome_text", loader);
		level.infomatrixText = Text("info_text", loader);
		level.arrayText = Text("levels_text", loader);
		return level;
	}
}
