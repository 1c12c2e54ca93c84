/*
 * Parses one of several JSON translation assets, picked by the lang_int index, into a cached
 * LitJson tree and hands strings from that tree to the menu and in-game UI. Awake publishes the
 * component as the static instance and parses the asset at index 0, because the backing index
 * starts at zero. Changing lang_int parses again and raises LanguageChanged, but the UI holders
 * are filled only when SetLanguagesInMenu or SetLanguagesInGame is called, and each read comes
 * from the cached tree at a fixed key path. The serializable classes after the component hold
 * English default words in plain fields that are set by their constructors.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class SWC_LangSet : MonoBehaviour 
{
	/// <summary>
	/// Translation sources, indexed by lang_int. GenerateLanguageNames needs each asset to be a
	/// JSON object with INFO.english_name and INFO.name.
	/// </summary>
	[SerializeField]
	public TextAsset[] lang_json;

	/// <summary>
	/// Starts at 0, so Awake parses lang_json[0] unless the value is changed before Awake runs.
	/// </summary>
	private int _lang_int;

	/// <summary>
	/// Set in Awake, so the last component to wake becomes the instance. GetTranslationById reads
	/// its tree through this property rather than through its own field.
	/// </summary>
	public static SWC_LangSet instance { get; private set; }

	/// <summary>
	/// Raised after every parse, including the first one in Awake, with no arguments. Subscribers
	/// read Current or call the Set and Populate methods to refresh their text.
	/// </summary>
	public event Action LanguageChanged;

	/// <summary>
	/// The setter returns early when the value is unchanged, so assigning the same index does not
	/// parse again or raise the event. The value is stored before parsing, so an index outside
	/// lang_json makes the array access throw after _lang_int has already changed.
	/// </summary>
	public int lang_int 
	{
		get 
		{
			return _lang_int;
		}

		set
		{
			if (_lang_int == value)
				return;

			_lang_int = value;
			ReadTranslationJsonData ();
		}
	}

	/// <summary>
	/// The tree from the latest parse. It stays null until Awake or a lang_int change has parsed an
	/// asset.
	/// </summary>
	public JsonData Current
	{
		get { return currentLanguageJsonData; }
	}

	/// <summary>
	/// Holder objects whose Text components and string fields the Set and Populate methods below
	/// overwrite.
	/// </summary>
	public profile_screen_class profile_screen = new profile_screen_class();
	public room_text_class room_text = new room_text_class();
	public webshop_monitor_class webshop = new webshop_monitor_class();
	public inbook_class inbook = new inbook_class();
	public notifications_gui_class notifications = new notifications_gui_class();
	public stats_lcd_class stats_lcd = new stats_lcd_class();
	public results_lcd_class results_lcd = new results_lcd_class();
	public some_gui_class some_gui = new some_gui_class();
	public menu_notifications_gui menu_notifications = new menu_notifications_gui();
	public tour_part_class tour_gui = new tour_part_class();
	public in_game_monitor_class monitor_gui = new in_game_monitor_class();
	public default_ref_class default_ref = new default_ref_class();

	public in_game_main_class in_game = new in_game_main_class();
	public in_game_tutorial_class in_tutorial = new in_game_tutorial_class();

	private JsonData currentLanguageJsonData;

	/// <summary>
	/// Publishing the instance before parsing makes instance available to LanguageChanged handlers
	/// that run during this first parse.
	/// </summary>
	public void Awake()
	{
		instance = this;
		ReadTranslationJsonData ();
	}

	/// <summary>
	/// Replaces the cached tree in full from the asset at the current index, and only then notifies
	/// listeners, so handlers already see the new language.
	/// </summary>
	private void ReadTranslationJsonData()
	{
		this.currentLanguageJsonData = JsonMapper.ToObject (lang_json [lang_int].text);

		if (LanguageChanged != null)
			LanguageChanged ();
	}

	/// <summary>
	/// Parses every asset again instead of using the cache, and keeps each asset's array index, so
	/// entry i can be assigned to lang_int. For example, english_name "X" and name "Y" give "X -
	/// Y".
	/// </summary>
	public string[] GenerateLanguageNames()
	{
		string[] name_text = new string[lang_json.Length];
		for (int i = 0; i < lang_json.Length; i++)
		{
			JsonData b = JsonMapper.ToObject(lang_json[i].text);
			name_text[i] = b["INFO"]["english_name"].ToString() + " - " + b["INFO"]["name"].ToString();
		}
		return name_text;
	}

	/// <summary>
	/// Forwards the id to the persistence object reached through default_ref. It does not change
	/// lang_int or reload text.
	/// </summary>
	public virtual void SetSaveChoosenLanguage(int id)
	{
		Debug.Log("sending choosen language info to persist");
		default_ref.menumaster.persist.SetLanguage(id);
	}

	/// <summary>
	/// Reads GAME.ADDON.translate from the current tree. A missing key makes the LitJson lookup
	/// throw, unlike GetTranslationById, which falls back to its input.
	/// </summary>
	public virtual string FourClicksTranslation()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["GAME"]["ADDON"]["translate"].ToString();
	}

	/// <summary>
	/// Fills the in-game question texts, then the tutorials, then the monitor labels, all from one
	/// tree read. Call it after a parse so the strings match the active language.
	/// </summary>
	public virtual void SetLanguagesInGame()
	{
		JsonData b = this.currentLanguageJsonData;
		PopulateQuestionareInGame(b);
		PopulateTutorialsInGame(b);
		SetMonitorInGame(b);
	}

	/// <summary>
	/// Both retry labels share Monitor key "8". The two series labels share key "6", and the digits
	/// 1 and 2 are appended to it, so "S" becomes "S1" and "S2".
	/// </summary>
	public virtual void SetMonitorInGame(JsonData jdat)
	{
		
		monitor_gui.back_button.text = jdat["MENU"]["common words"]["2"].ToString();
		monitor_gui.retry_button.text = jdat["GAME"]["main game"]["Monitor"]["8"].ToString();
		monitor_gui.retry_practice.text = jdat["GAME"]["main game"]["Monitor"]["8"].ToString();
		monitor_gui.player_name_box.text = jdat["GAME"]["main game"]["Monitor"]["0"].ToString();
		monitor_gui.shots_fired.text = jdat["GAME"]["main game"]["Monitor"]["1"].ToString();
		monitor_gui.main_score.text = jdat["GAME"]["main game"]["Monitor"]["7"].ToString();
		monitor_gui.start_button.text = jdat["GAME"]["main game"]["Monitor"]["9"].ToString();
		monitor_gui.series_1.text = jdat["GAME"]["main game"]["Monitor"]["6"].ToString() + "1";
		monitor_gui.series_2.text = jdat["GAME"]["main game"]["Monitor"]["6"].ToString() + "2";
	}
	/// <summary>
	/// This getter and the ones below each read a single leaf of the current tree. Here the keys
	/// are "2", "4", "5", "10" and "13" under GAME.main game.Monitor, and TASK, PRACTICE and
	/// LoaderTitle under TaskUpdate.
	/// </summary>
	public virtual string GetMonthlyTournamentTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["GAME"]["main game"]["Monitor"]["2"].ToString();
	}

	public virtual string GetQualificationTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["GAME"]["main game"]["Monitor"]["4"].ToString();
	}

	public virtual string GetFinaleTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["GAME"]["main game"]["Monitor"]["5"].ToString();
	}

	public virtual string GetWarmupTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["GAME"]["main game"]["Monitor"]["10"].ToString();
	}

	public virtual string GetMatchTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["GAME"]["main game"]["Monitor"]["13"].ToString();
	}

	public virtual string GetTaskTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["TaskUpdate"]["TASK"].ToString();
	}

	public virtual string GetPracticeTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["TaskUpdate"]["PRACTICE"].ToString();
	}

	/// <summary>
	/// Clamps the level into 0..3 before indexing the PlayerLevels JSON array by position. For
	/// example, -2 reads entry 0 and 5 reads entry 3, so the array needs at least four entries.
	/// </summary>
	internal string GetPlayerLevelTranslate(int i)
	{
		if (i < 0)
		{
			i = 0;
		}
		if (i >= 3)
		{
			i = 3;
		}

		JsonData b = this.currentLanguageJsonData;
		return b["TaskUpdate"]["PlayerLevels"][i].ToString();
	}

	/// <summary>
	/// Fills three tutorial labels from Tutorial keys "0" to "2", in order.
	/// </summary>
	public virtual void PopulateTutorialsInGame(JsonData jdat)
	{
		in_tutorial.tut_1.text = jdat["GAME"]["main game"]["Tutorial"]["0"].ToString();
		in_tutorial.tut_2.text = jdat["GAME"]["main game"]["Tutorial"]["1"].ToString();
		in_tutorial.tut_3.text = jdat["GAME"]["main game"]["Tutorial"]["2"].ToString();	
	}

	public string GetLoaderTitleTranslate()
	{
		JsonData b = this.currentLanguageJsonData;
		return b["TaskUpdate"]["LoaderTitle"].ToString();
	}
	/// <summary>
	/// Each question's own name field is the key under "game questions screen", so those names must
	/// match the JSON. The fixed indexes below need at least 14 questions, and questions 2, 3, 10
	/// and 13 need three buttons each.
	/// </summary>
	public virtual void PopulateQuestionareInGame(JsonData jdat)
	{
		in_game.quest.main_game_text = jdat["GAME"]["game questions screen"]["game_type"]["aks"].ToString();
		
		for (int q = 0; q < in_game.quest.question.Length; q++)
		{
			in_game.quest.question[q].title = jdat["GAME"]["game questions screen"][in_game.quest.question[q].name]["title"].ToString();
			in_game.quest.question[q].ask = jdat["GAME"]["game questions screen"][in_game.quest.question[q].name]["aks"].ToString();
			
			// Questions with one button take common word "0".
			if (q == 6 || q == 7 || q == 8 || q == 9 || q == 12 || q == 14)
			{
				in_game.quest.question[q].button[0].name = jdat["MENU"]["common words"]["0"].ToString();
			}
			
			// Two-button questions take common word "1" first and "0" second. Question 4 below
			// uses the reverse order.
			if (q == 0 || q == 5 || q == 11)
			{
				in_game.quest.question[q].button[0].name = jdat["MENU"]["common words"]["1"].ToString();
				in_game.quest.question[q].button[1].name = jdat["MENU"]["common words"]["0"].ToString();
			}
			
			if (q == 4)
			{
				in_game.quest.question[q].button[0].name = jdat["MENU"]["common words"]["0"].ToString();
				in_game.quest.question[q].button[1].name = jdat["MENU"]["common words"]["1"].ToString();
			}

		}

		// These questions are labelled after the loop because their buttons mix MENU common words
		// with GAME.main game entries.
		in_game.quest.question[1].button[0].name = jdat["MENU"]["common words"]["6"].ToString();
		in_game.quest.question[1].button[1].name = jdat["GAME"]["main game"]["Common"]["7"].ToString();

		in_game.quest.question[2].button[0].name = jdat["GAME"]["main game"]["Common"]["2"].ToString();
		in_game.quest.question[2].button[1].name = jdat["GAME"]["main game"]["Monitor"]["8"].ToString();
		in_game.quest.question[2].button[2].name = jdat["GAME"]["main game"]["Common"]["3"].ToString();

		in_game.quest.question[3].button[0].name = jdat["MENU"]["common words"]["6"].ToString();
		in_game.quest.question[3].button[1].name = jdat["GAME"]["main game"]["Common"]["1"].ToString();
		in_game.quest.question[3].button[2].name = jdat["GAME"]["main game"]["Common"]["7"].ToString();

		in_game.quest.question[10].button[0].name = jdat["GAME"]["main game"]["Common"]["0"].ToString();
		in_game.quest.question[10].button[1].name = jdat["GAME"]["main game"]["Common"]["1"].ToString();
		in_game.quest.question[10].button[2].name = jdat["MENU"]["common words"]["6"].ToString();

		in_game.quest.question[13].button[0].name = jdat["GAME"]["main game"]["Common"]["2"].ToString();
		in_game.quest.question[13].button[1].name = jdat["GAME"]["main game"]["Common"]["0"].ToString();
		in_game.quest.question[13].button[2].name = jdat["GAME"]["main game"]["Common"]["3"].ToString();

		// Overwrites the main_game_text assigned at the top of the method, so the
		// TaskUpdate.losePelletsQ1 text is the one that stays.
		in_game.quest.main_game_text = jdat["TaskUpdate"]["losePelletsQ1"].ToString();
		in_game.quest.exit_question_one = jdat["GAME"]["game questions screen"]["quit_game"]["aks"].ToString();
		// The really_restart text is split at the character '2' into two prompts. For example,
		// "Restart?2Sure?" gives "Restart?" and "Sure?". Parts after the second are dropped, and
		// with no '2' present, reading index 1 throws.
		string[] exit_question_two_and_three = jdat["GAME"]["game questions screen"]["really_restart"]["aks"].ToString().Split('2');
		in_game.quest.exit_question_two = exit_question_two_and_three[0];
		in_game.quest.exit_question_tre = exit_question_two_and_three[1];

	}

    /// <summary>
    /// Walks a dot-separated path through the current tree. For example, "MENU.common words.2"
    /// steps into MENU, then "common words", then returns the text of key "2". When a segment is
    /// missing, or a step reaches a non-object such as an array, the id itself is returned
    /// unchanged.
    /// </summary>
    public string GetTranslationById(string translationId)
    {
		JsonData langset = instance.Current;
        var keys = translationId.Split('.');
        JsonData currentObject = langset;
        string result = translationId;
        for (int i = 0; i < keys.Length; i++)
        {
            var key = keys[i];
            if (key == null || currentObject == null)
            {
                result = translationId;
                break;
            }

            if (currentObject.IsObject == false)
            {
                result = translationId;
                break;
            }

            // The IDictionary view lets Contains test the key, so a missing segment falls back to
            // the id instead of making the indexer throw.
            var dictionaryObj = currentObject as System.Collections.IDictionary;
            if (dictionaryObj == null || dictionaryObj.Contains(key) == false)
            {
                result = translationId;
                break;
            }

            currentObject = currentObject[key];
            // Only the last segment sets a text result. Any earlier stop keeps the id as the
            // fallback.
            if (i == keys.Length - 1)
            {
                result = currentObject.ToString();
                break;
            }
        }
        return result;
    }

	/// <summary>
	/// Fills every menu holder from one tree read. SetTutorials runs before SetMonthly and
	/// SetAllNotifications, and nothing here depends on that order.
	/// </summary>
	public virtual void SetLanguagesInMenu()
	{
		JsonData b = this.currentLanguageJsonData;
		SetProfileTable(b);
		PopulateQuestionare(b);
		PupulateRoomTexts (b);
		PopulateBook (b);
		SetWebShopMonitor (b);
		SetNotifications (b);
		SetStatsLCD (b);
		SetResultsLCD (b);
		SetBuyGameGui (b);
		SetTutorials (b);
		SetMonthly (b);
		SetAllNotifications (b);
	}
	/// <summary>
	/// These strings carry their own separators, a trailing ": " and a leading space, so text
	/// joined to them needs no extra spacing.
	/// </summary>
	public virtual void SetAllNotifications(JsonData jdat)
	{
		default_ref.menumaster.menu_user_management.daily_awards_sub = jdat["MENU"]["menu questions screen"]["daily_award"]["title"].ToString() + ": ";
		default_ref.menumaster.menu_user_management.pellets_sub = " " + jdat["GAME"]["main game"]["Monitor"]["15"].ToString();
	}
	/// <summary>
	/// Menu tutorial keys "3" to "6" are reused for both the notification panel and gun_notify.
	/// cam_notify needs at least three notification versions.
	/// </summary>
	public virtual void SetTutorials(JsonData jdat)
	{

		menu_notifications.suit_color_obj.text = jdat["MENU"]["main essentials"]["menu tutorials"]["0"].ToString();
		notifications.title_text_obj.text = jdat["MENU"]["main essentials"]["menu tutorials"]["3"].ToString();
		notifications.desc_text_1 = jdat["MENU"]["main essentials"]["menu tutorials"]["4"].ToString();
		notifications.desc_text_2 = jdat["MENU"]["main essentials"]["menu tutorials"]["5"].ToString();

		// Built from the two fields just assigned, so those two assignments must stay above this
		// line.
		notifications.desc_text_obj.text = notifications.desc_text_1 + "\n" + notifications.desc_text_2;
		notifications.continue_button.text = jdat["MENU"]["common words"]["3"].ToString();
		notifications.low_left_descript.text = jdat["MENU"]["main essentials"]["menu tutorials"]["6"].ToString();

		notifications.gun_notify.title_text_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["3"].ToString();
		notifications.gun_notify.availability_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["6"].ToString();
		notifications.gun_notify.description_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["4"].ToString();
		notifications.gun_notify.sub_description = jdat["MENU"]["main essentials"]["menu tutorials"]["5"].ToString();
		notifications.tap_to_choose.text = jdat["MENU"]["main essentials"]["menu tutorials"]["1"].ToString();

		notifications.cam_notify.notification.versions[0].info = jdat["MENU"]["main essentials"]["menu tutorials"]["1"].ToString();
		notifications.cam_notify.notification.versions[1].info = jdat["MENU"]["main essentials"]["menu tutorials"]["2"].ToString();
		notifications.cam_notify.notification.versions[2].info = jdat["MENU"]["main essentials"]["menu tutorials"]["10"].ToString();

		notifications.gun_notify.you_got_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["7"].ToString();
		notifications.gun_notify.model_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["8"].ToString();
		notifications.gun_notify.post_choose_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["9"].ToString();
		notifications.cam_notify.take_shoot_notify_sub = jdat["MENU"]["main essentials"]["menu tutorials"]["10"].ToString();

	}

	/// <summary>
	/// For the listed language indexes, the on-screen last and best score labels are wrapped in
	/// rich-text size 29 tags. The lcd fields receive the unwrapped strings.
	/// </summary>
	public virtual void SetStatsLCD(JsonData jdat)
	{
		if (lang_int == 1 || lang_int == 3 || lang_int == 5 || lang_int == 6 || lang_int == 10 || lang_int == 11 || lang_int == 4 || lang_int == 9) 
		{
			stats_lcd.last_score_obj.text = "<size=29>" + jdat["MENU"]["main menu screens"]["stats_table"]["0"].ToString() + "</size>";
			stats_lcd.best_score_obj.text = "<size=29>" + jdat["MENU"]["main menu screens"]["stats_table"]["1"].ToString() + "</size>";
		}
		else
		{
			stats_lcd.last_score_obj.text = jdat["MENU"]["main menu screens"]["stats_table"]["0"].ToString();
			stats_lcd.best_score_obj.text = jdat["MENU"]["main menu screens"]["stats_table"]["1"].ToString();
		}

		stats_lcd.level_score_obj.text = jdat["MENU"]["main menu screens"]["stats_table"]["2"].ToString();
		stats_lcd.final_score_obj.text = jdat["MENU"]["main menu screens"]["stats_table"]["3"].ToString();
		stats_lcd.lcd.welcome_sub = jdat["MENU"]["profile screen"]["0"].ToString();
		stats_lcd.lcd.player_sub = jdat["GAME"]["main game"]["Monitor"]["0"].ToString();
		stats_lcd.lcd.last_score_sub = jdat["MENU"]["main menu screens"]["stats_table"]["0"].ToString();
		stats_lcd.lcd.best_score_sub = jdat["MENU"]["main menu screens"]["stats_table"]["1"].ToString();
		stats_lcd.lcd.level_score_sub = jdat["MENU"]["main menu screens"]["stats_table"]["2"].ToString();
		stats_lcd.lcd.finalist_score_sub = jdat["MENU"]["main menu screens"]["stats_table"]["3"].ToString();
		// Called last so the board redraws with the texts assigned above.
		stats_lcd.lcd.RefreshBoard();

	}

	/// <summary>
	/// The three button labels are stacked vertically by chunktexttoptobottom. The description is a
	/// header, a dash rule and three bulleted lines from score_table keys "5" to "8".
	/// </summary>
	public virtual void SetResultsLCD(JsonData jdat)
	{
		results_lcd.monthly_button.text = chunktexttoptobottom(jdat["MENU"]["main menu screens"]["score_table"]["9"].ToString());
		results_lcd.special_button.text = chunktexttoptobottom(jdat["MENU"]["main menu screens"]["score_table"]["10"].ToString());
		results_lcd.back_button.text = chunktexttoptobottom(jdat["MENU"]["common words"]["2"].ToString());
		results_lcd.must_be_logged.text = jdat["MENU"]["main menu screens"]["score_table"]["4"].ToString();

		string description = jdat["MENU"]["main menu screens"]["score_table"]["5"].ToString()+"\n";
		description = description + "------------------------------------\n";
		description = description + "- "+ jdat["MENU"]["main menu screens"]["score_table"]["6"].ToString() + "\n";
		description = description + "- "+ jdat["MENU"]["main menu screens"]["score_table"]["7"].ToString() + "\n";
		description = description + "- "+ jdat["MENU"]["main menu screens"]["score_table"]["8"].ToString();
		results_lcd.description_area.text = description;

		results_lcd.lcd.qualify_sub = jdat["MENU"]["main menu screens"]["score_table"]["0"].ToString();
		results_lcd.lcd.finale_sub = jdat["MENU"]["main menu screens"]["score_table"]["1"].ToString();
		results_lcd.lcd.monthly_sub = jdat["MENU"]["main menu screens"]["score_table"]["2"].ToString();
		results_lcd.lcd.special_sub = jdat["MENU"]["main menu screens"]["score_table"]["3"].ToString();

	}

	/// <summary>
	/// Puts each character on its own line, with a trailing newline. For example, "Back" gives
	/// "B\na\nc\nk\n". An empty string gives an empty result, and a null input throws.
	/// </summary>
	public virtual string chunktexttoptobottom(string txt)
	{
		string return_value = string.Empty;
		for (int i = 0; i < txt.Length; i ++)
		{
			return_value = return_value + System.Convert.ToString(txt [i]) + "\n";
		}
		return return_value;
	}

	/// <summary>
	/// The buy_ strings are stored first because the labels below are built from them. Pack sizes
	/// such as 500 or 9000 are literal numbers prepended or inserted into the translated words.
	/// </summary>
	public virtual void SetWebShopMonitor(JsonData jdat)
	{
		webshop.buy_rifle_pellets = jdat["MENU"]["main menu screens"]["webshop"]["0"].ToString();
		webshop.buy_pellets = jdat["MENU"]["main menu screens"]["webshop"]["1"].ToString();
		webshop.buy_special = jdat["MENU"]["main menu screens"]["webshop"]["2"].ToString();
		webshop.buy_tournament = jdat["MENU"]["main menu screens"]["webshop"]["3"].ToString();
		webshop.buy_allrifle = jdat["MENU"]["main menu screens"]["webshop"]["4"].ToString();
		webshop.buy_quality = jdat["MENU"]["main menu screens"]["webshop"]["5"].ToString();

		webshop.pellet_shop_1.text = "500 " + webshop.buy_pellets;
		webshop.pellet_shop_2.text = "1250 " + webshop.buy_pellets;
		webshop.pellet_shop_3.text = "2250 " + webshop.buy_pellets;
		webshop.pellet_shop_4.text = "3500 " + webshop.buy_pellets;
		webshop.pellet_shop_5.text = "5000 " + webshop.buy_pellets;

		// One chained assignment gives all three special labels the same text.
		webshop.special_1.text = webshop.special_3.text = webshop.special_2.text = webshop.buy_special;
		webshop.special_text_1.text = webshop.buy_tournament + " 1000 " + webshop.buy_pellets;
		webshop.special_text_2.text = webshop.buy_allrifle;
		webshop.special_text_3.text = webshop.buy_allrifle + " 9000 " + webshop.buy_pellets;

		webshop.back_button.text = jdat["MENU"]["common words"]["2"].ToString();

	}

	/// <summary>
	/// Reads begin_tournament keys "0" and "2" to "6", plus the TaskUpdate.FinaleAvailableDays
	/// text, into the tournament holder.
	/// </summary>
	public virtual void SetMonthly(JsonData jdat)
	{
		
		tour_gui.title.text = jdat["MENU"]["main menu screens"]["begin_tournament"]["0"].ToString();
		tour_gui.tour.monthly_qualify_text.text = jdat["MENU"]["main menu screens"]["begin_tournament"]["5"].ToString();
		tour_gui.tour.monthly_finale_text.text = jdat["MENU"]["main menu screens"]["begin_tournament"]["6"].ToString();

		tour_gui.tour.MF_Q_description = jdat["MENU"]["main menu screens"]["begin_tournament"]["2"].ToString();
		tour_gui.tour.MQ_Q_description = jdat["MENU"]["main menu screens"]["begin_tournament"]["3"].ToString();
		tour_gui.tour.MF_F_description = jdat["MENU"]["main menu screens"]["begin_tournament"]["4"].ToString();
		tour_gui.tour.MQ_F_description = jdat["MENU"]["main menu screens"]["begin_tournament"]["5"].ToString();

		tour_gui.tour.FinaleAvailableDays = jdat["TaskUpdate"]["FinaleAvailableDays"].ToString();

	}

	/// <summary>
	/// features needs at least four slots, because indexes 0 to 3 are written directly.
	/// </summary>
	public virtual void SetBuyGameGui(JsonData jdat)
	{
		some_gui.buy_game_gui.title_text = jdat["MENU"]["main essentials"]["buy game GUI"]["0"].ToString();

		some_gui.buy_game_gui.features[0] = jdat["MENU"]["main essentials"]["buy game GUI"]["1"].ToString();
		some_gui.buy_game_gui.features[1] = jdat["MENU"]["main essentials"]["buy game GUI"]["2"].ToString();
		some_gui.buy_game_gui.features[2] = jdat["MENU"]["main essentials"]["buy game GUI"]["3"].ToString();
		some_gui.buy_game_gui.features[3] = jdat["MENU"]["main essentials"]["buy game GUI"]["4"].ToString();

		some_gui.buy_game_gui.cancel_button = jdat["MENU"]["common words"]["1"].ToString();
		some_gui.buy_game_gui.pay_button = jdat["MENU"]["common words"]["10"].ToString();
	}

	/// <summary>
	/// Language index 11 gets a size 33 wrapper on the use-existing label. Every index above 0 also
	/// appends an English "/ LANGUAGE" suffix to the language label.
	/// </summary>
	public virtual void SetProfileTable(JsonData jdat)
	{
		
		Debug.Log ("setting languages");
		profile_screen.tournament_entrance.text = jdat["MENU"]["profile screen"]["4"].ToString();
		profile_screen.create_new.text = jdat["MENU"]["profile screen"]["5"].ToString();
		if (lang_int == 11)
		{
			profile_screen.use_existing.text = "<size=33>" + jdat["MENU"]["profile screen"]["6"].ToString() + "</size>";
		}
		else
		{
			profile_screen.use_existing.text = jdat["MENU"]["profile screen"]["6"].ToString();
		}
			
		profile_screen.enter_button.text = jdat["MENU"]["common words"]["5"].ToString();
		profile_screen.player_name.text = jdat["MENU"]["profile screen"]["2"].ToString();
		profile_screen.player_age.text = jdat["MENU"]["profile screen"]["3"].ToString();
		profile_screen.shooter_profile.text = jdat["MENU"]["profile screen"]["1"].ToString();

		if (lang_int > 0)
		{
			profile_screen.language_text.text = jdat["MENU"]["profile screen"]["10"].ToString() + "  <size=33> / LANGUAGE</size>";
		}
		else
		{
			profile_screen.language_text.text = jdat["MENU"]["profile screen"]["10"].ToString();
		}
		string welcome = jdat["MENU"]["main essentials"]["menuUserManagementGUI"]["0"].ToString();
		string message2 = jdat["MENU"]["main essentials"]["menuUserManagementGUI"]["1"].ToString();
		string message3 = jdat["MENU"]["main essentials"]["menuUserManagementGUI"]["2"].ToString();
		string message4 = jdat["MENU"]["main essentials"]["menuUserManagementGUI"]["3"].ToString();
		string message5 = jdat["MENU"]["main essentials"]["menuUserManagementGUI"]["4"].ToString();

		// Joins five messages with blank-line separators into one welcome text.
		profile_screen.mmGUI.welcome_message = welcome + "\n \n \n " + message2 + " \n \n " + message3 + " \n \n " + message4 + " \n \n " + message5;
		profile_screen.mmGUI.continue_button = jdat["MENU"]["common words"]["3"].ToString();
		profile_screen.mmGUI.back_button = jdat["MENU"]["common words"]["2"].ToString();
		profile_screen.mmGUI.login_button = jdat["MENU"]["common words"]["4"].ToString();

		profile_screen.mmGUI.email_text = jdat["MENU"]["profile screen"]["7"].ToString();
		profile_screen.mmGUI.password_text = jdat["MENU"]["profile screen"]["8"].ToString();
		profile_screen.mmGUI.re_password_text = jdat["MENU"]["profile screen"]["9"].ToString();

	}

	/// <summary>
	/// The loop stops one short of the array length, so the last question keeps its current texts.
	/// Each question's name is its key under "menu questions screen".
	/// </summary>
	public virtual void PopulateQuestionare(JsonData jdat)
	{
		for (int q = 0; q < profile_screen.quest.question.Length - 1; q++)
		{
			profile_screen.quest.question[q].title = jdat["MENU"]["menu questions screen"][profile_screen.quest.question[q].name]["title"].ToString();
			profile_screen.quest.question[q].ask = jdat["MENU"]["menu questions screen"][profile_screen.quest.question[q].name]["aks"].ToString();

			// Single-button questions take common word "0". Two-button questions below take "1"
			// then "0", except question 12, which reverses them.
			if (q == 0 || q == 3 || q == 5 || q == 6 || q == 9 || q == 11 || q == 13 || q == 14 || q == 16 || q == 17)
			{
				profile_screen.quest.question[q].button[0].name = jdat["MENU"]["common words"]["0"].ToString();
			}

			if (q == 1 || q == 2 || q == 4 || q == 8 || q == 10 || q == 15)
			{
				profile_screen.quest.question[q].button[0].name = jdat["MENU"]["common words"]["1"].ToString();
				profile_screen.quest.question[q].button[1].name = jdat["MENU"]["common words"]["0"].ToString();
			}
			
			if (q == 12)
			{
				profile_screen.quest.question[q].button[0].name = jdat["MENU"]["common words"]["0"].ToString();
				profile_screen.quest.question[q].button[1].name = jdat["MENU"]["common words"]["1"].ToString();
			}

		}
	}

	public virtual void PopulateBook(JsonData jdat)
	{
		inbook.federations_text.text = jdat["MENU"]["main menu screens"]["inbook"]["0"].ToString();
		inbook.shown_text.text = jdat["MENU"]["main menu screens"]["inbook"]["1"].ToString();
		inbook.top_text.text = jdat["MENU"]["main menu screens"]["inbook"]["2"].ToString();
		inbook.arm_text.text = jdat["MENU"]["main menu screens"]["inbook"]["3"].ToString();
		inbook.arw_text.text = jdat["MENU"]["main menu screens"]["inbook"]["4"].ToString();
		// Copied from the label just set, so both labels show the same text.
		inbook.shownTwo_text.text = inbook.shown_text.text;
	}

	/// <summary>
	/// Reads three award names from awards GUI keys "0" to "2".
	/// </summary>
	public virtual void SetNotifications(JsonData jdat)
	{
		notifications.awards.good_shooter = jdat["MENU"]["awards GUI"]["0"].ToString();
		notifications.awards.great_shooter = jdat["MENU"]["awards GUI"]["1"].ToString();
		notifications.awards.master_shooter = jdat["MENU"]["awards GUI"]["2"].ToString();
	}

	/// <summary>
	/// The preshoot texts are split onto two lines by SplitWords, except for certain language
	/// indexes. Index 7 splits on 'ー' instead, and index 2 keeps the text whole. The tournament
	/// text also stays whole for index 1.
	/// </summary>
	public virtual void PupulateRoomTexts(JsonData jdat)
	{
		room_text.score_text.text = jdat["MENU"]["main menu screens"]["main"]["0"].ToString();
		room_text.top_text.text = jdat["MENU"]["main menu screens"]["main"]["1"].ToString();
		room_text.awards_text.text = jdat["MENU"]["main menu screens"]["main"]["2"].ToString();
		room_text.profile_text.text = jdat["MENU"]["main menu screens"]["main"]["3"].ToString();
		room_text.suit_text.text = jdat["MENU"]["main menu screens"]["main"]["4"].ToString();
		if (lang_int == 2 || lang_int == 7)
		{
			if (lang_int == 7)
			{
				room_text.free_text.text = SplitWordsDash(jdat["MENU"]["main menu screens"]["preshoot"]["1"].ToString());
			}
			else
			{
				room_text.free_text.text = jdat["MENU"]["main menu screens"]["preshoot"]["1"].ToString();
			}
					
		}
		else
		{
			room_text.free_text.text = SplitWords(jdat["MENU"]["main menu screens"]["preshoot"]["1"].ToString());
		}
		if (lang_int == 2 || lang_int == 7 || lang_int == 1)
		{
			if (lang_int == 7)
			{
				room_text.tournament_text.text = SplitWordsDash(jdat["MENU"]["main menu screens"]["preshoot"]["2"].ToString());
			}
			else
			{
				room_text.tournament_text.text = jdat["MENU"]["main menu screens"]["preshoot"]["2"].ToString();
			}
				
		}
		else
		{
			room_text.tournament_text.text = SplitWords(jdat["MENU"]["main menu screens"]["preshoot"]["2"].ToString());
		}
		room_text.ready_text.text = jdat["MENU"]["main menu screens"]["begin_practice"]["0"].ToString();
		room_text.webshop_text.text = jdat["MENU"]["main menu screens"]["preshoot"]["0"].ToString();
	}

	/// <summary>
	/// Splits at spaces and keeps only the first two words, one per line. For example, "A B C"
	/// gives "A\nB". Text without a space makes the read of index 1 throw.
	/// </summary>
	public virtual string SplitWords(string word)
	{
		string[] seperate = word.Split(' ');
		return seperate[0] + "\n" + seperate[1];
	}
	/// <summary>
	/// Same as SplitWords, but splits on the character 'ー', so the text needs at least one of them.
	/// </summary>
	public virtual string SplitWordsDash(string word)
	{
		string[] seperate = word.Split('ー');
		return seperate[0] + "\n" + seperate[1];
	}
}

/// <summary>
/// Plain serializable language record whose constructor fills English defaults and empty
/// sub-objects. The question arrays stay null. SWC_LangSet's field of the same name is a TextAsset
/// array, not this type.
/// </summary>
[System.Serializable]
public class lang_json
{
	public string name;
	public string language;

	/// <summary>
	/// These word groups are typed menu_sub_class, not the word classes declared below, so each
	/// starts with a null name and a null _word array.
	/// </summary>
	public menu_sub_class common_words;
	public menu_sub_class load_screen_words;
	public menu_sub_class profile_screen_words;
	public menu_sub_class notify_screen_words;
	public menu_sub_class awards_screen_words;
	public questionare_words[] questions_screen;
	public menu_screens main_screens;
	public menu_screens main_essentials;
	public menu_screens main_game;
	public questionare_words[] main_game_questionare;

	public lang_json()
	{
		name = "English";
		language = "EN";
		common_words = new menu_sub_class();
		load_screen_words = new menu_sub_class();
		profile_screen_words = new menu_sub_class();
		notify_screen_words = new menu_sub_class();
		awards_screen_words = new menu_sub_class();
		main_screens = new menu_screens();
		main_essentials = new menu_screens();
		main_game = new menu_screens();
	}
}

/// <summary>
/// Serializable set of common button and status words, filled by its constructor with English
/// defaults.
/// </summary>
[System.Serializable]
public class common_words
{
	public string _ok;
	public string _cancel;
	public string _back;
	public string _continue;
	public string _login;
	public string _enter;
	public string _exit;
	public string _error;
	public string _create;
	public string _buy;
	public string _pay;
	public string _online;
	public string _offline;

	public common_words()
	{
		_ok = "Ok";
		_cancel = "Cancel";
		_back = "Back";
		_continue = "Continue";
		_login = "Login";
		_enter = "Enter";
		_exit = "Exit";
		_error = "Error";
		_create = "Create";
		_buy = "Buy";
		_pay = "Pay";
		_online = "Online";
		_offline = "Offline";
	}
}

/// <summary>
/// English defaults for loading screen labels.
/// </summary>
[System.Serializable]
public class loading_screen_words
{
	public string _status;
	public string _server_name;
	public string _game_version;
	public string _server_version;

	public loading_screen_words()
	{
		_status = "Status";
		_server_name = "Server name";
		_game_version = "Game version";
		_server_version = "Server version";
	}
}

/// <summary>
/// English defaults for profile screen labels.
/// </summary>
[System.Serializable]
public class profile_screen_words
{
	public string _welcome;
	public string _shooter_profile;
	public string _player_name;
	public string _age;
	public string _tournament_entrance;
	public string _create_new;
	public string _use_existing;
	public string _email;
	public string _password;
	public string _repeat_password;
	public string _language;

	public profile_screen_words()
	{
		_welcome = "Welcome";
		_shooter_profile = "Shooter profile";
		_player_name = "Player name";
		_age = "age";
		_tournament_entrance = "Tournament entrance";
		_create_new = "Create new";
		_use_existing = "Use existing";
		_email = "e-mail";
		_password = "password";
		_repeat_password = "repeat password";
		_language = "Language";
	}

}

/// <summary>
/// English defaults for notification and medal words.
/// </summary>
[System.Serializable]
public class notify_words
{
	public string _notify;
	public string _success;
	public string _bronze;
	public string _silver;
	public string _gold;

	public notify_words()
	{
		_notify = "notify";
		_success = "success";
		_bronze = "bronze";
		_silver = "silver";
		_gold = "gold";
	}
}

/// <summary>
/// One question entry whose constructor fills placeholder texts. name is meant to be the lookup
/// key, title the heading and ask the prompt.
/// </summary>
[System.Serializable]
public class questionare_words
{
	public string name;
	public string title;
	public string ask;

	public questionare_words()
	{
		name = "name of command";
		title = "title";
		ask = "question";
	}
}

/// <summary>
/// Screen group holding an array of word lists, which stays null until it is assigned.
/// </summary>
[System.Serializable]
public class menu_screens
{
	public menu_sub_class[] m_sub_class;
}

/// <summary>
/// A named list of words. Neither field has a default.
/// </summary>
[System.Serializable]
public class menu_sub_class
{
	public string name;
	public string[] _word;
}
