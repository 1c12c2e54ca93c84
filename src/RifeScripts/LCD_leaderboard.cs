/*
 * Drives a leaderboard screen built from three panels (a short summary, a top-hundred list and an
 * offline notice), and after each switch at most one of them is visible. Data arrives through
 * SetNEW_advancedScores, which stores the four boards and opens the monthly qualification summary;
 * SetAsOFFLINE shows the notice and blocks input instead. Button clicks reach ExecuteCommand as
 * strings and are mapped to SetThreeListScores or SetHundredListScores with a list code MQ, MF, SQ
 * or SF. Monthly finale lists depend on the server day of month, and special lists depend on the
 * special tournament mode read through MM.
 */
using System;

using UnityEngine;

[Serializable]
public class LCD_leaderboard : MonoBehaviour
{
	public scoretable [] scr_table;
	
	public TextMesh name_text;
	public TextMesh country_text;
	public TextMesh score_text;
	
	public string myname;
	
	public menuMaster MM;
	
	/// <summary>
	/// Every Set*ListScores call reads its board array from here, so the whole object is replaced,
	/// not merged, when new data arrives.
	/// </summary>
	public _leaderboard_data LEADERBOARD;
	public jsonPRASE prase;
	
	public tour_three_LCD tour_THREE_LCD;
	public tour_hundred_LCD tour_HUNDRED_LCD;
	public tour_offline_LCD tour_OFFLINE_LCD;
	
	public GameObject button_group;
	
	/// <summary>
	/// Holds the code of the list last opened, so "top100" reopens that same list in the hundred
	/// view. It keeps its old value when an SQ or SF request is refused.
	/// </summary>
	public string looking_at;
	/// <summary>
	/// Finale lists show only while the server day of month is at or below this value: with 15, day
	/// 15 shows the finale and day 16 shows the offline notice.
	/// </summary>
	public int day_untill_we_see_finale_results = 15;
	
	/// <summary>
	/// True after SetNEW_advancedScores and false after SetAsOFFLINE; while false, ExecuteCommand
	/// drops every command.
	/// </summary>
	public bool board_status;
	// text strings for tournament modes
	public string qualify_sub = "qualification";
	public string finale_sub = "finale";
	public string monthly_sub = "monthly tournament";
	public string special_sub = "special tournament";
	
	public bool debug = true;
	
	/// <summary>
	/// Gives the fields fresh objects so they are not null before the first data set; the board
	/// arrays inside LEADERBOARD stay unset until then.
	/// </summary>
	public LCD_leaderboard ()
	{
		LEADERBOARD = new _leaderboard_data();
		prase = new jsonPRASE();
	}
	
	/// <summary>
	/// Storing the data first matters because the MQ summary opened next reads LEADERBOARD.MQ_board
	/// straight away.
	/// </summary>
	public virtual void SetNEW_advancedScores(_leaderboard_data leaderboard_data)
	{
		this.Dbg("SetNEW_advancedScores ... ");
		LEADERBOARD = leaderboard_data;
		
		board_status = true;
		SetThreeListScores("MQ");
	}

	/// <summary>
	/// Hides both score panels and clears board_status, so button commands are ignored until new
	/// data is set.
	/// </summary>
	public virtual void SetAsOFFLINE()
	{
		tour_THREE_LCD.gameObject.SetActive(false);
		tour_HUNDRED_LCD.gameObject.SetActive(false);
		tour_OFFLINE_LCD.gameObject.SetActive(true);
		
		board_status = false;
		tour_OFFLINE_LCD.title_date.text = MM.persist.server.GetLCD_dates_MONTHLY_QUALIFY();
	}
	
	/// <summary>
	/// Both other panels are hidden first, so only the hundred panel or the offline notice ends up
	/// enabled.
	/// </summary>
	public virtual void SetHundredListScores(string which)
	{
		tour_THREE_LCD.gameObject.SetActive(false);
		tour_OFFLINE_LCD.gameObject.SetActive(false);
		
		string tourSub = null;
		
		switch ( which )
		{
			case "MQ":
			{
				looking_at = which;
				tour_HUNDRED_LCD.gameObject.SetActive(true);
				tourSub = "(Q) " + qualify_sub + " - " + monthly_sub;
				
				tour_HUNDRED_LCD.Compose_hundred_MQ(LEADERBOARD.MQ_board, tourSub);
				tour_HUNDRED_LCD.naslov_datum.text = MM.persist.server.GetLCD_dates_MONTHLY_QUALIFY();
			}
			break;
			case "MF":
			{
				looking_at = which;

				// Uses the day of month only, so the finale window repeats every month from day 1
				// up to the threshold.
				if ( MM.persist.server.server_dateTime.Day <= day_untill_we_see_finale_results )
				{
					this.Dbg("day is less than 3 .. we may have finale list available");
					tour_HUNDRED_LCD.gameObject.SetActive(true);
					tourSub = "(F) " + finale_sub + " - " + monthly_sub;
					tour_HUNDRED_LCD.Compose_hundred_MF(LEADERBOARD.MF_board, tourSub);
					tour_HUNDRED_LCD.naslov_datum.text = MM.persist.server.GetLCD_dates_MONTHLY_NOW_FINALE();
				}
				else
				{
					this.Dbg("YELL that no finale list available yet bro!");
					tour_OFFLINE_LCD.gameObject.SetActive(true);
					tour_HUNDRED_LCD.gameObject.SetActive(false);
					
					tour_OFFLINE_LCD.main_message.text = "FINALE SCORES ARE NOT AVAILABLE YET";
					tour_OFFLINE_LCD.title_date.text = MM.persist.server.GetLCD_dates_MONTHLY_NEXT_FINALE();
				}
			}
			break;
			case "SQ":
			{
				this.Dbg("CHECK if special tournament is available at all");
				// The special qualification list opens while the special mode is "qualify" or
				// "finale"; in any other mode nothing is enabled and looking_at is unchanged.
				if ( MM.tour_operator.SP.tournament_mode == "qualify" || MM.tour_operator.SP.tournament_mode == "finale")
				{
					looking_at = which;
					tour_HUNDRED_LCD.gameObject.SetActive(true);
					tour_HUNDRED_LCD.Compose_hundred_SQ(LEADERBOARD.SQ_board);
				}
			}
			break;
			case "SF":
			{
				looking_at = which;
				tour_HUNDRED_LCD.gameObject.SetActive(true);
				tour_HUNDRED_LCD.Compose_hundred_SF(LEADERBOARD.SF_board);
			}
			break;
		}
	}	

	/// <summary>
	/// Same switching as SetHundredListScores, but for the short summary panel, and it also writes
	/// the panel title and date line.
	/// </summary>
	public virtual void SetThreeListScores(string which)
	{
		tour_HUNDRED_LCD.gameObject.SetActive(false);
		tour_OFFLINE_LCD.gameObject.SetActive(false);
		
		switch ( which )
		{
			case "MQ":
			{
				looking_at = which;
				tour_THREE_LCD.gameObject.SetActive(true);
				tour_THREE_LCD.Compose_three_MQ(LEADERBOARD.MQ_board);
				// Written after Compose_three_MQ, which sets its own fixed title, so this text
				// built from the sub fields is the one that remains.
				tour_THREE_LCD.naslov.text = "(Q) " + qualify_sub + " - " + monthly_sub;
				tour_THREE_LCD.naslov_datum.text = MM.persist.server.GetLCD_dates_MONTHLY_QUALIFY();
			}
			break;
			case "MF":
			{
				looking_at = which;

				if ( MM.persist.server.server_dateTime.Day <= day_untill_we_see_finale_results )
				{
					this.Dbg("day is less than 3 .. we may have finale list available");
					tour_THREE_LCD.gameObject.SetActive(true);
					tour_THREE_LCD.Compose_three_MF(LEADERBOARD.MF_board);
					tour_THREE_LCD.naslov.text = "(F) " + finale_sub + " - " + monthly_sub;
					tour_THREE_LCD.naslov_datum.text = MM.persist.server.GetLCD_dates_MONTHLY_NOW_FINALE();
				}
				else
				{
					this.Dbg("YELL that no finale list available yet bro!");
					tour_OFFLINE_LCD.gameObject.SetActive(true);
					tour_THREE_LCD.gameObject.SetActive(false);
					
					tour_OFFLINE_LCD.main_message.text = "FINALE SCORES ARE\nNOT AVAILABLE YET";
					// Builds text like "(F) finale available in 12 days" from the server's count
					// of days left in the month.
					tour_OFFLINE_LCD.title_name.text = "(F) finale available in " + MM.persist.server.GetDaysLeftInMonth() + " days";
					tour_OFFLINE_LCD.title_date.text = MM.persist.server.GetLCD_dates_MONTHLY_NEXT_FINALE();
				}
			}
			break;
			case "SQ":
			{
				this.Dbg("CHECK if special tournament is available at all");
				if ( MM.tour_operator.SP.tournament_mode == "qualify" || MM.tour_operator.SP.tournament_mode == "finale")
				{
					looking_at = which;
					tour_THREE_LCD.gameObject.SetActive(true);
					// Set before Compose_three_SQ, which then writes its own fixed title over this
					// one.
					tour_THREE_LCD.naslov.text = "(Q) " + qualify_sub + " - " + special_sub;
					tour_THREE_LCD.naslov_datum.text = MM.tour_operator.SP.GetLCD_dates_SPECIAL_QUALIFY();
					tour_THREE_LCD.Compose_three_SQ(LEADERBOARD.SQ_board);
				}
				else
				{
					this.Dbg("YELL that qualification for this special tournament is NOT yet available");
				}
			}
			break;
			case "SF":
			{
				// Stricter than SQ: the special finale list opens only in "finale" mode.
				if ( MM.tour_operator.SP.tournament_mode == "finale")
				{
					this.Dbg("YELL that finale for this special tournament is available");
					looking_at = which;
					tour_THREE_LCD.gameObject.SetActive(true);
					tour_THREE_LCD.Compose_three_SF(LEADERBOARD.SF_board);
				}
				else
				{
					this.Dbg("YELL that finale for this special tournament is NOT yet available");
				}
			}
			break;
		}
	}

	/// <summary>
	/// Maps button command strings to list views; every command is ignored unless board_status is
	/// true.
	/// </summary>
	public virtual void ExecuteCommand(string comm)
	{
		if ( board_status)
		{
			switch ( comm )
			{
    			case "top100":
    			{
    				this.Dbg("go and show top 100 players in " + looking_at + " list");
    				// Opens whichever list the summary last showed, e.g. after "mon_fin" this
    				// shows the MF hundred list.
    				SetHundredListScores(looking_at);
    			}
    			break;
    			case "back":
    			{
    				this.Dbg("clicked: [" + comm + "]  .. we should go out of RESULTS board now");
    				
    				// Returns to the default monthly qualification summary.
    				SetThreeListScores("MQ");
    			}
    			break;
    			// Only logs; no view changes for "mon" or "jalrato".
    			case "mon":
    			{
    				this.Dbg("clicked: [" + comm + "] setting monthly overall");
    			}
    			break;
    			case "jalrato":
    			{
    				this.Dbg("clicked: [" + comm + "] setting special overall");
    			}
    			break;
    			case "mon_qual":
    			{
    				this.Dbg("clicked: [" + comm + "] setting monthly qualification");
    				SetThreeListScores("MQ");
    			}
    			break;
    			case "mon_fin":
    			{
    				this.Dbg("clicked: [" + comm + "] setting monthly finale");
    				SetThreeListScores("MF");
    			}
    			break;
    			case "jalrato_qual":
    			{
    				this.Dbg("clicked: [" + comm + "] setting special qualify");
    				SetThreeListScores("SQ");
    			}
    			break;
    			case "jalrato_fin":
    			{
    				this.Dbg("clicked: [" + comm + "] setting special finale");
    				SetThreeListScores("SF");
    			}
    			break;
    			default:
    			{
    				this.Dbg("clicked: [" + comm + "] that is unknown command !!!");
    			}
    			break;
			}
		}
	}
	
	public virtual void ProcessJSON(string json)
	{
	}
	
	/// <summary>
	/// Logs only while debug is true, prefixed with the GameObject name so messages from several
	/// boards can be told apart.
	/// </summary>
	public virtual void Dbg( string msg )
	{
		if ( debug)
		{
			Debug.Log( gameObject.name + ".[LCD_leaderboard] " + msg );
		}
	}
}
