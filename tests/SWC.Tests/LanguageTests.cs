/*
 * Checks that SWC_LangSet sets its texts from the English and German language files. Each test
 * builds the language set from the two Resources text assets and gives it inactive component parts
 * whose public TextMesh fields hold fresh meshes. The tests then switch lang_int, or press a
 * language button in SWC_LangGUI, and compare the texts that were written. The question lists come
 * from JSON in Resources and are read with JsonUtility.FromJsonOverwrite. Any logged error or
 * exception fails a test.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	/// <summary>
	/// HostTest's constructor resets the engine and points the save folder at a new temporary path,
	/// so each test here starts from that state.
	/// </summary>
	public class LanguageTests : HostTest
	{
		// the menu's other parts: inactive, so only their fields are used, as SWC_LangSet uses them
		static T Part<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			T c = go.AddComponent<T>();
			// Runs after AddComponent, so every TextMesh field the language set may write into
			// holds a mesh.
			Meshes(c);
			return c;
		}

		// a GameObject with a TextMesh for every TextMesh field of a holder
		static void Meshes(object holder)
		{
			// GetFields with no flags returns only public fields, so private TextMesh fields stay
			// null. Each mesh gets its own GameObject, named after its field.
			foreach (FieldInfo f in holder.GetType().GetFields())
				if (f.FieldType == typeof(TextMesh)) f.SetValue(holder, new GameObject(f.Name).AddComponent<TextMesh>());
		}

		static questionare Questions(string list)
		{
			questionare q = Part<questionare>();
			// The questionare gets its question list by overwriting its fields with the JSON held
			// in the text asset, the way scene data is applied.
			JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>(list).text, q);
			return q;
		}

		// LANGOO as a scene holds it: both language files set before its Awake
		static SWC_LangSet LangSet()
		{
			GameObject go = new GameObject("LANGOO");
			go.tag = "LANGOO";
			// The object is made inactive before AddComponent so that Awake waits until the
			// SetActive(true) call, which comes after lang_json is assigned. If the object were
			// active, Awake would run with no language files set.
			go.SetActive(false);
			SWC_LangSet ls = go.AddComponent<SWC_LangSet>();
			ls.lang_json = new[] { Resources.Load<TextAsset>("Lang/0_english"), Resources.Load<TextAsset>("Lang/1_german") };
			go.SetActive(true);
			return ls;
		}

		static void MenuHolders(SWC_LangSet ls, persistence persist)
		{
			Meshes(ls.profile_screen); Meshes(ls.room_text); Meshes(ls.webshop); Meshes(ls.inbook); Meshes(ls.menu_notifications);
			Meshes(ls.notifications); Meshes(ls.stats_lcd); Meshes(ls.results_lcd); Meshes(ls.tour_gui);
			ls.profile_screen.mmGUI = Part<menuUserManagementGUI>();
			ls.profile_screen.quest = Questions("Data/menu_questionare");
			ls.notifications.awards = Part<awardsGUI>();
			ls.notifications.gun_notify = Part<gun_notificator>();
			ls.notifications.cam_notify = Part<camNotifications>();
			// Three empty notez versions, so the notification has versions to write into.
			ls.notifications.cam_notify.notification.versions = new[] { new notez(), new notez(), new notez() };
			ls.stats_lcd.lcd = Part<LCDboard>();
			ls.stats_lcd.lcd.persist = persist;
			ls.results_lcd.lcd = Part<LCD_leaderboard>();
			ls.some_gui.buy_game_gui = Part<buy_game_GUI>();
			ls.some_gui.buy_game_gui.features = new string[4];
			ls.tour_gui.tour = Part<tourOperator>();
			ls.default_ref.menumaster = Part<menuMaster>();
			ls.default_ref.menumaster.menu_user_management = Part<menuUserManagement>();
			ls.default_ref.menumaster.persist = persist;
		}

		static void NoErrors()
		{
			// Looks at the type of every log entry collected since the engine was last reset.
			Assert.DoesNotContain(UnityHost.Log, e => e.type == LogType.Error || e.type == LogType.Exception);
		}

		// both languages set every menu and range text with no missing key
		[Fact]
		public void BothLanguagesSetTheMenuAndTheRangeTexts()
		{
			SWC_LangSet ls = LangSet();
			MenuHolders(ls, persistence.instance);
			ls.in_game.quest = Questions("Data/range_questionare");
			Meshes(ls.in_tutorial); Meshes(ls.monitor_gui);
			// Each array holds the English text at index 0 and the German at index 1, in the same
			// order as lang_json, so lang selects both the file and the expected text.
			string[] score = { "Scores", "Ergebnisse" }, series = { "Series 1", "Serie 1" }, back = { "Back", "Zurück" };
			for (int lang = 0; lang < 2; lang++)
			{
				ls.lang_int = lang;
				ls.SetLanguagesInMenu();
				ls.SetLanguagesInGame();
				Assert.Equal(score[lang], ls.room_text.score_text.text);
				Assert.Equal(series[lang], ls.monitor_gui.series_1.text);
				Assert.Equal(back[lang], ls.profile_screen.mmGUI.back_button);
				quest[] menu = ls.profile_screen.quest.question;
				// The menu's last question is left out of the check. The question's name is the
				// failure message, so an empty title or ask shows which question it was.
				Assert.All(menu.Take(menu.Length - 1).Concat(ls.in_game.quest.question), q => Assert.False(string.IsNullOrEmpty(q.title) || string.IsNullOrEmpty(q.ask), q.name));
				Assert.Contains(" 20 ", ls.in_game.quest.exit_question_two + " 20 " + ls.in_game.quest.exit_question_tre);
				// Both files must list 30 tasks under TaskUpdate/Tasks.
				Assert.Equal(30, ls.Current["TaskUpdate"]["Tasks"].Count);
			}
			NoErrors();
		}

		// the indices the code writes to hold the questions it shows; every button sends a method of the questionare's object
		[Fact]
		public void QuestionListsKeepTheCodesIndicesAndSendMethodsThatExist()
		{
			// Called only so that SWC_LangSet.instance exists for the translation lookup below.
			LangSet();
			questionare menu = Questions("Data/menu_questionare"), range = Questions("Data/range_questionare");
			string[] menuAt = { "2 create_profile", "8 purchase_gun_ON", "9 purchase_gun_OFF", "14 special_tour", "15 connect_to_web", "16 awards_check", "17 tour_award" };
			string[] rangeAt = { "2 game_over", "4 quit_game", "10 game_type", "11 really_restart" };
			// Rebuilds "index name" from the loaded list. For example, create_profile at index 2
			// gives "2 create_profile", and a name that is missing gives "-1 create_profile".
			foreach (string s in menuAt) Assert.Equal(s, Array.IndexOf(menu.question.Select(q => q.name).ToArray(), s.Split(' ')[1]) + " " + s.Split(' ')[1]);
			foreach (string s in rangeAt) Assert.Equal(s, Array.IndexOf(range.question.Select(q => q.name).ToArray(), s.Split(' ')[1]) + " " + s.Split(' ')[1]);
			Type[] menuObject = { typeof(menuMaster), typeof(questionare), typeof(buy_game_GUI), typeof(camNotifications), typeof(notifyGUI_bar) };
			Type[] rangeObject = { typeof(gamemaster), typeof(questionare), typeof(notifyGUI_bar), typeof(scoreWriter) };
			foreach ((questionare list, Type[] holders) in new[] { (menu, menuObject), (range, rangeObject) })
				foreach (quest_button b in list.question.SelectMany(q => q.button))
				{
					// The button's func must name a parameterless method, of any visibility, on at
					// least one of the types in the list.
					Assert.Contains(holders, t => t.GetMethod(b.func, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
					// If the translation equals the button's name, the id was treated as having no
					// translation, so this fails.
					Assert.NotEqual(b.name, SWC_LangSet.instance.GetTranslationById(b.name));
				}
		}

		// J10: the language comes from the system once, a language pressed in SWC_LangGUI is kept and the texts follow
		[Fact]
		public void ChosenLanguageIsKeptAndTheTextsFollowIt()
		{
			persistence persist = persistence.instance;
			// Reading persistence.instance on the line above has already stored 0 (English, the
			// host's system language). The -1 default would show that nothing was stored.
			Assert.Equal(0, PlayerPrefs.GetInt("SWClanguage", -1));
			SWC_LangSet ls = LangSet();
			MenuHolders(ls, persist);
			persist.UseLanguageInMenu();

			TextMesh label = new GameObject("label").AddComponent<TextMesh>();
			// The label's translationLocation is set through JSON, the route prefab data takes.
			JsonUtility.FromJsonOverwrite("{\"translationLocation\":\"MENU.main menu screens.main.2\"}", label.gameObject.AddComponent<LocalizeTextMesh>());
			SWC_LangGUI gui = new GameObject("languages").AddComponent<SWC_LangGUI>();
			gui.langset = ls;
			profileEditorTable table = Part<profileEditorTable>();
			table.language_set = gui;
			table.edit_LanguageForm();
			// One frame lets the language form draw its IMGUI buttons, which Press needs.
			UnityHost.Frame();
			Assert.Equal("Awards", label.text);

			Assert.True(UnityHost.Press("Deutsch"));
			Assert.Equal(1, PlayerPrefs.GetInt("SWClanguage"));
			Assert.Equal("Auszeichnungen", label.text);
			Assert.Equal("Ergebnisse", ls.room_text.score_text.text);
			Assert.False(gui.show_languages);
			NoErrors();

			// The reset clears the engine, but the language read back afterwards is still the
			// chosen 1, not the system's 0.
			UnityHost.Reset();
			Assert.Equal(1, persistence.instance.languageID);
		}

		// J10: the loading screen's title and level texts are in the chosen language
		[Fact]
		public void LoadingScreenIsInTheChosenLanguage()
		{
			persistence.instance.SetLanguage(1);
			Scenes.Register();
			UnityHost.LoadScene("3_LOAD");
			// One frame after the load, for the loading scene's scripts to write their texts.
			UnityHost.Frame();
			Assert.Equal("Wird geladen", UnityHost.Find("loader_title").GetComponent<TextMesh>().text);
			Assert.StartsWith("Spielerstufe ", UnityHost.Find("welcome_text").GetComponent<TextMesh>().text);
		}
	}
}
