// The host's builders of the developer tools (not the game's code): "TOOLS" holds the colour tool on a procedural
// material (fastColorChanger), the CSV loader (CSV_Data, given its CSV by the run), the gun stats table
// (gunstatsInfo) and the billing test panel (SWC_BillingTest) with the billing manager its buttons send to (BM);
// "WEB_GRAB" holds the web grab (webGrab); the language table exporter (SWC_Langoo) sits in "1_MENU" beside the
// menu's questionare, holding its language table as the English language file has it.
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static partial class Scenes
{
	static void Tools()
	{
		MainCamera();
		fastColorChanger color = Add<fastColorChanger>("color_tool");
		// fastColorChanger acts only when its renderer's shared material is a ProceduralMaterial,
		// so it gets one here.
		color.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new ProceduralMaterial { name = "color_tool_material" };
		color.rotateObject = color.transform;
		Add<CSV_Data>("csv_data").read_dataset = 1;	// "dataname"
		Add<gunstatsInfo>("gun_stats").JSONdatafile = Resources.Load<TextAsset>("Data/gunstats");
		// The billing manager is its own root object, and the test panel holds it as BM.
		Add<SWC_BillingTest>("billing_test").BM = Add<SWC_BillingManager>("BM").gameObject;
	}

	static void WebGrab()
	{
		Add<webGrab>("web_grab");
	}

	static void Langoo(questionare quest)
	{
		SWC_Langoo langoo = Add<SWC_Langoo>("SWC_Langoo");
		langoo.quest = quest;
		using JsonDocument english = JsonDocument.Parse(Resources.Load<TextAsset>("Lang/0_english").text);
		JsonElement file = english.RootElement;
		JsonElement menu = file.GetProperty("MENU"), game = file.GetProperty("GAME");
		lang_json l = langoo.ljson;
		l.name = file.GetProperty("INFO").GetProperty("name").GetString();
		l.common_words = Words(menu, "common words");
		l.load_screen_words = Words(menu, "load screen");	// blocks the language file no longer has: empty
		l.profile_screen_words = Words(menu, "profile screen");
		l.notify_screen_words = Words(menu, "notify screen");
		l.awards_screen_words = Words(menu, "awards GUI");
		l.questions_screen = Questions(menu.GetProperty("menu questions screen"));
		l.main_screens = Screens(menu.GetProperty("main menu screens"));
		l.main_essentials = Screens(menu.GetProperty("main essentials"));
		l.main_game = Screens(game.GetProperty("main game"));
		l.main_game_questionare = Questions(game.GetProperty("game questions screen"));
	}

	// a block of numbered words ("0": "OK", ...) as the word list it was written from
	static menu_sub_class Words(JsonElement parent, string name)
	{
		// A missing block gives an empty list under its name. Keys must be integers, and the list
		// is sized to the highest key plus one: keys "0" and "2" give three entries, with entry 1
		// null. A block that is present but empty makes Max throw.
		menu_sub_class words = new menu_sub_class { name = name, _word = new string[0] };
		if (!parent.TryGetProperty(name, out JsonElement block)) return words;
		words._word = new string[block.EnumerateObject().Max(w => int.Parse(w.Name)) + 1];
		foreach (JsonProperty w in block.EnumerateObject()) words._word[int.Parse(w.Name)] = w.Value.GetString();
		return words;
	}

	static menu_screens Screens(JsonElement block)
	{
		// Each property of the block becomes a word block named after it.
		return new menu_screens { m_sub_class = block.EnumerateObject().Select(s => Words(block, s.Name)).ToArray() };
	}

	static questionare_words[] Questions(JsonElement block)
	{
		// The question text is read from each entry's "aks" property.
		return block.EnumerateObject().Select(q => new questionare_words { name = q.Name, title = q.Value.GetProperty("title").GetString(), ask = q.Value.GetProperty("aks").GetString() }).ToArray();
	}
}
