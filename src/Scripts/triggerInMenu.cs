/*
 * Handles clicks on menu hotspots, each set up with a place string. Starter-panel hotspots run a
 * coroutine. When the camera messenger CNN is zoomed, it checks the saved gun choice and pellet
 * total before starting practice or a tournament. When not zoomed, it plays the practice
 * transition or, online and logged in, asks the tour operator to check the monthly or special
 * tournament. Other hotspots step the state held in CNN.place_to_be between "choose_enabled" and a
 * chosen place, firing animator triggers named after place.
 */
using UnityEngine;
using System;

using System.Collections;

[Serializable]
public class triggerInMenu : MonoBehaviour
{
	public string place;
	
	public camMenuMessenger CNN;
	
	public Animator Anim;
	
	public int main_pos;
	public int subs_pos;
	/// <summary>
	/// Chooses between the coroutine for starter panels and the plain in-menu behaviour on click.
	/// </summary>
	public bool starter_panel;
	private menuMaster MM;
	
	private void OnMouseDown()
	{
		if ( starter_panel)
		{
			StartCoroutine(StarterPanelButtonBehaviour());
		}
		else
		{
			InMenuButtonBehaviour();
		}
	}
	
	public IEnumerator StarterPanelButtonBehaviour()
	{
		// menuMaster is looked up by the GAMEMASTER tag on first use and then kept.
		if ( MM == null)
		{
			GameObject MMg = GameObject.FindWithTag("GAMEMASTER");
			MM = (menuMaster)MMg.GetComponent(typeof(menuMaster));
		}

		if ( CNN.zoomed )
		{
			if ( place == "exit" )
			{
				Anim.SetTrigger("exit");
				CNN.EMC.ExecuteHideMenu();
			}
			else if ( MM.persist.savefile.HAS_CHOOSEN_GUN == 0 )
			{
				Debug.Log("WARNING! you have to choose gun before going to play a game");
				MM.gameObject.SendMessage("ShowQuestion", "first_buy_gun");
			}
			else if ( MM.persist.savefile.HAS_CHOOSEN_GUN == 1 )
			{
				Debug.Log("user choosed to go to [ " + place + " ], set loading mode here" );
				
				bool canLoad = false;
			
				// Saved and daily pellets count together: 15 saved plus 5 daily gives 20, enough
				// for qualification. Nothing is deducted here.
				int playerPlts = MM.persist.savefile.PLAYER_PELLETS + MM.persist.savefile.DAILY_PELLETS;

				switch ( place )
				{
					case "practice":
					{
						canLoad = true;
						
						MM.persist.savefile.HAS_PRACTICED = 1;
						MM.persist.savefile.AddPracticesVisited();

						CNN.EMC.ExecutePractice();
					}
					break;
					case "button_qualify":
					{
						Debug.Log( "( qualify button pressed )" );
						Debug.Log( "... checking if we have enough pellets" );

						// Qualification needs at least 20 pellets.
						if ( playerPlts >= 20)
						{
							Debug.Log("\t\t- we have enough pellets (" + playerPlts + ") so we can continue");
							canLoad = true;
							
							MM.persist.level.LEVEL = "2_SHOOT";
							CNN.EMC.ExecuteTournament();
						}
						else
						{
							Debug.Log("\t\t- no pellets so we can not continue");
							MM.gameObject.SendMessage("ShowQuestion", "missing_pellets");
						}

					}
					break;
					case "button_finale":
					{
						Debug.Log( "( finale button pressed )" );
						Debug.Log( "... checking if we have enough pellets" );

						// The finale needs only 10 pellets.
						if ( playerPlts >= 10)
						{
							Debug.Log("\t\t- we have enough pellets so we can continue");
							canLoad = true;
							
							MM.persist.level.LEVEL = "2_SHOOT";
							CNN.EMC.ExecuteTournament();
						}
						else
						{
							Debug.Log("\t\t- no pellets so we can not continue");
							MM.gameObject.SendMessage("ShowQuestion", "missing_pellets");
						}
					}
					break;
					// Leaves canLoad false, so this place only logs that it cannot load.
					case "friendly_play":
					break;
					default:
						canLoad = false;
					break;
				}
				
				// The menu is hidden and the hall animation starts only after one of the cases
				// above allowed loading.
				if( canLoad )
				{
					CNN.EMC.ExecuteHideMenu();
					Anim.SetTrigger("to_play_hall");
					Debug.Log("EXECUTING... [ " + place + " ] mode loading" );
				}
				else
				{
					Debug.Log("UNNABLE to execute... [ " + place + " ] mode loading" );
				}
			}
			else
			{
				Debug.Log("no choosen gun info or not valid one [choose player gun]!! .. should be 0 or 1");
			}
		}
		else
		{
			if ( place == "practice" )
			{
				Anim.SetTrigger("to_play");
				
				// Waits 1.33 seconds after the "to_play" trigger before showing the practice
				// menus.
				yield return new WaitForSeconds(1.33f);
				CNN.ShowGAMEmenus("practice");
			}
			else
			{
				if ( MM.persist.server.is_online && MM.persist.server.user_logged_in)
				{
					Debug.Log("we clicked on [" + place + "] trigger, starting that animation!");
					
					// The place and a readable tournament name are stored before the operator
					// check, which receives this trigger's component.
					MM.persist.level.dvorana = place;
					
					triggerInMenu trig = (triggerInMenu)gameObject.GetComponent(typeof(triggerInMenu));
					switch ( place )
					{
						case "monthly":
						{
    						MM.persist.level.full_gamename = "Monthly Tournament";
    						MM.tour_operator.CheckForMonthlyTournament(trig);
						}
						break;
						case "special":
						{
    						MM.persist.level.full_gamename = "Special Tournament";
    						MM.tour_operator.CheckForSpecialTournament(trig);
						}
						break;
						default:
						{
    						Debug.Log("WARNING! can not specify real tournament name, input: " + place + " is unknown");	
						}
						break;
					}
				}
				else
				{
					MM.gameObject.SendMessage("ShowQuestion", "server_offline_play");
				}
			}
		}
	}

	// ovo se pokrene kad su jos u menuima
	public void InMenuButtonBehaviour()
	{
		if ( MM == null)
		{
			GameObject MMg = GameObject.FindWithTag("GAMEMASTER");
			MM = (menuMaster)MMg.GetComponent(typeof(menuMaster));
		}

		// If the current state already equals this place and the camera is zoomed, the trigger
		// fires and the state returns to "choose_enabled"; from "choose_enabled" the state moves
		// to this place.
		if ( CNN.place_to_be == place )
			{
				if ( CNN.zoomed )
				{
					Anim.SetTrigger(place);
					CNN.place_to_be = "choose_enabled";
				}
			}
			else if ( CNN.place_to_be == "choose_enabled" )
			{
				Anim.SetTrigger(place);
				CNN.place_to_be = place;

				// Entering "to_suit" also starts closing the suit notification.
				if ( CNN.place_to_be == "to_suit")
				{
					Debug.Log("idemo u edit odjela, zatvori suit Notify a i rifle notify ako je prisutan");
					CNN.suitNotify.StartCLOSE();
				}
			}
			else if ( place == "teka_L"|| place == "teka_R" )
			{
				Anim.SetTrigger(place);
				Debug.Log("tu sam teka");
			}
	}
}
