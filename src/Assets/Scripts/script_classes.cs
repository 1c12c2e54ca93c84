/*
 * Groups scene references into plain holder classes, one per screen or panel, each carrying only
 * public fields and no methods. Most fields are TextMesh components, so a holder mainly collects
 * the 3D text labels of one area, with a few references to other scripts, some strings or a
 * GameObject mixed in. Because every class is marked [Serializable] and none derives from
 * MonoBehaviour, Unity can store and show an instance inline when it is a field of a serialized
 * component, rather than as a separate component.
 */
using UnityEngine;
using System;

[Serializable]
public class default_ref_class {
	  public menuMaster menumaster;
}
//###################################################################################


[Serializable]
public class in_game_main_class{
		/// <summary>
		/// Besides the three TextMesh labels below, this holder keeps a questionare reference;
		/// profile_screen_class holds one of the same type too.
		/// </summary>
		public questionare quest;
		public TextMesh    pelletbox;
		public TextMesh    desc_text;
		public TextMesh    Ok;
}
//###################################################################################


[Serializable]
public class in_game_tutorial_class{
      /// <summary>
      /// The numbering is only in the names; the class itself imposes no order on the three labels.
      /// </summary>
      public TextMesh tut_1;
      public TextMesh tut_2;
      public TextMesh tut_3;
}
//###################################################################################



[Serializable]
public class in_game_monitor_class{
  /// <summary>
  /// Holds only TextMesh labels and no script reference.
  /// </summary>
  public TextMesh back_button;
  public TextMesh retry_button;
  public TextMesh retry_practice;
  public TextMesh player_name_box;
  public TextMesh shots_fired;
  public TextMesh main_score;
  public TextMesh start_button;
  public TextMesh series_1;
  public TextMesh series_2;
}
//###################################################################################



[Serializable]
public class some_gui_class{
/// <summary>
/// Wraps a single buy_game_GUI reference; notifications_gui_class holds another field of this same
/// type.
/// </summary>
public buy_game_GUI buy_game_gui;
}
//###################################################################################

[Serializable]
public class tour_part_class{
	  /// <summary>
	  /// Pairs a tourOperator reference with the three labels listed after it.
	  /// </summary>
	  public tourOperator tour;
	  public TextMesh title;
	  public TextMesh qualify_button;
	  public TextMesh finale_button;

}
//###################################################################################


[Serializable]
public class results_lcd_class{

public TextMesh title_top;
public TextMesh monthly_button;
public TextMesh special_button;
public TextMesh back_button;
public TextMesh must_be_logged;
public TextMesh description_area;
/// <summary>
/// The one non-TextMesh member here is an LCD_leaderboard, a different type from the LCDboard used
/// in stats_lcd_class.
/// </summary>
public LCD_leaderboard     lcd;

}
//###################################################################################


[Serializable]
public class stats_lcd_class{

      public TextMesh  last_score_obj;
      public TextMesh  best_score_obj;
      public TextMesh  level_score_obj;
      public TextMesh  final_score_obj;
      public LCDboard  lcd;

}
//###################################################################################


[Serializable]
public class profile_screen_class {
      /// <summary>
      /// Blank lines split the fields into three sets of labels followed by two script references;
      /// the blank lines mean nothing to Unity.
      /// </summary>
      public TextMesh     tournament_entrance;
      public TextMesh     create_new;
      public TextMesh     use_existing;

      public TextMesh     enter_button;
      public TextMesh     player_name;
      public TextMesh     player_age;

      public TextMesh     shooter_profile;
      public TextMesh     language_text;

      /// <summary>
      /// A second field of this type, named m_management, lives in notifications_gui_class.
      /// </summary>
      public menuUserManagementGUI mmGUI;
      public questionare           quest;
}
//###################################################################################

[Serializable]
public class room_text_class{
      /// <summary>
      /// Ten TextMesh labels and nothing else.
      /// </summary>
      public TextMesh  awards_text;
      public TextMesh  suit_text;
      public TextMesh  score_text;
      public TextMesh  top_text;
      public TextMesh  profile_text;
      public TextMesh  free_text;
      public TextMesh  training_text;
      public TextMesh  tournament_text;
      public TextMesh  webshop_text;
      public TextMesh  ready_text;
}
//###################################################################################



[Serializable]
public class webshop_monitor_class{
  /// <summary>
  /// These six are plain strings kept as serialized data, separate from the TextMesh labels below
  /// that display text.
  /// </summary>
  public string       buy_rifle_pellets;
  public string       buy_pellets;
  public string       buy_special;
  public string       buy_tournament;
  public string       buy_allrifle;
  public string       buy_quality;

  public TextMesh     pellet_shop_1;
  public TextMesh     pellet_shop_2;
  public TextMesh     pellet_shop_3;
  public TextMesh     pellet_shop_4;
  public TextMesh     pellet_shop_5;
  /// <summary>
  /// special_N and special_text_N come in three matching pairs.
  /// </summary>
  public TextMesh     special_1;
  public TextMesh     special_text_1;
  public TextMesh     special_2;
  public TextMesh     special_text_2;
  public TextMesh     special_3;
  public TextMesh     special_text_3;
  public TextMesh     back_button;
}
//######################################################################################


[Serializable]
public class inbook_class{
      public TextMesh     federations_text;
      public TextMesh     shown_text;
      public TextMesh     shownTwo_text;
      public TextMesh     top_text;
      public TextMesh     arm_text;
      public TextMesh     arw_text;
      public TextMesh     special_text;
}
//######################################################################################

[Serializable]
public class menu_notifications_gui {
	/// <summary>
	/// Single-label holder.
	/// </summary>
	public TextMesh        suit_color_obj;
}
//######################################################################################


[Serializable]
public class notifications_gui_class {
	  /// <summary>
	  /// Mixes script references, TextMesh labels, two strings and a GameObject in one holder.
	  /// </summary>
	  public awardsGUI       awards;
	  public gun_notificator gun_notify;

	  public TextMesh        title_text_obj;
	  public TextMesh        desc_text_obj;
	  public TextMesh        continue_button;
	  public TextMesh        low_left_descript;

	  /// <summary>
	  /// desc_text_1 and desc_text_2 are strings, whereas desc_text_obj above is the TextMesh that
	  /// can display text.
	  /// </summary>
	  public string          desc_text_1;
 	  public string          desc_text_2;

      public TextMesh        tap_to_choose;

      public camNotifications cam_notify;

	  public menuUserManagementGUI m_management;
	  public buy_game_GUI    buy_game_gui;
	  /// <summary>
	  /// The only GameObject field in the file, referencing a whole object rather than a single
	  /// component.
	  /// </summary>
	  public GameObject      server_unav;
}
//######################################################################################
