/*
 * Runs in-app purchases for the shop. Button ids are mapped to store product ids and sent to the
 * billing manager, and the Finalise methods grant the bought content. Each Finalise call sets
 * unlock flags in the persistent save file, adds pellets through menuMaster, or both. It then
 * pushes localized notices to the menu with BAR_thumb, followed by a single CheckMessageStream.
 * Shop buttons reach this class through the static instance, so Awake must run before any click.
 */
using UnityEngine;
using System.Xml.Schema;
using System;
using System.Collections.Generic;
[System.Serializable]
public class shopMonitor : MonoBehaviour {
	public static shopMonitor instance { get; private set; }	

	public menuMaster MM;
	#region constants

	public const bool IsTestPurchase = false;
	
	#endregion

	private static Dictionary<string, int> reward_map;

	
	void Awake()
	{
		// The static instance points at whichever shopMonitor woke last, and billing is
		// initialised on each Awake.
		instance = this;
		SWC_BillingManager.Init ();
	}
	
	public virtual void  BuyItem (string buttonItemId){
		Debug.Log("BuyItem: "+buttonItemId);
		// Pellet packs can be bought again and again. The three unlocks are sent to the store only
		// when the billing manager reports them as not yet owned. An unknown id is only logged.
		switch(buttonItemId)
		{
		case "buy_500":
			SWC_BillingManager.Purchase("com.shootingworldcup.rifle.500_pellet");
			break;
		case "buy_1250":
			SWC_BillingManager.Purchase("com.shootingworldcup.rifle.1250_pellets");
			break;
		case "buy_2250":
			SWC_BillingManager.Purchase("com.shootingworldcup.rifle.2250_pellets");
			break;
		case "buy_3500":
			SWC_BillingManager.Purchase("com.shootingworldcup.rifle.3500_pellets");
			break;
		case "buy_5000":
			SWC_BillingManager.Purchase("com.shootingworldcup.rifle.5000_pellets");
			break;
		case "tour":
			if(!SWC_BillingManager.IsTournamentPurchased())
			{
				SWC_BillingManager.Purchase("com.shootingworldcup.rifle.tournament_participation");
			}
			break;
		case "rifles":
			if(!SWC_BillingManager.IsRiflesPurchased())
			{
				SWC_BillingManager.Purchase("com.shootingworldcup.rifle.all_air_rifles");
			}
			break;
		case "riflespellets":
			if(!SWC_BillingManager.IsRiflesPelletsPurchased())
			{
				SWC_BillingManager.Purchase("com.shootingworldcup.rifle.rifles_and_pellets");
			}
			break;
		default:
			Debug.Log("unknown monitor command"+buttonItemId);
			break;
		}
	}
	
	public virtual void  FinalisePellets (int ammount){
		MM.GivePlayerPurchasedPellets (ammount);
		string msg = SWC_LangSet.instance.Current["TaskUpdate"]["PelletsAdded"].ToString();
		// string.Format fills the localized template's placeholder with the amount.
		msg = string.Format(msg, ammount.ToString());
		MM.gameObject.SendMessage("BAR_thumb",msg);
		// This is sent last, after every notice has been queued with BAR_thumb.
		MM.gameObject.SendMessage("CheckMessageStream");
		Debug.Log("pellets should be updated, added: "+ammount);
	}

	public virtual void  FinaliseTournamentAccess (){
		EnableTournamentAccess();
		// The tournament pack also adds 1000 pellets. The same number is written into the notice
		// below as a string, so the two must be changed together.
		MM.GivePlayerPurchasedPellets (1000);
		string msg = SWC_LangSet.instance.Current["TaskUpdate"]["TournamentPurchased"].ToString();
		string msg_profile = SWC_LangSet.instance.Current["TaskUpdate"]["CanCreateProfile"].ToString();
		string msg_pellets = SWC_LangSet.instance.Current["TaskUpdate"]["XPelletsAdded"].ToString();
		msg_pellets = string.Format(msg_pellets, "1000");
		MM.gameObject.SendMessage("BAR_thumb",msg);
		MM.gameObject.SendMessage("BAR_thumb",msg_profile);
		MM.gameObject.SendMessage("BAR_thumb",msg_pellets);
		MM.gameObject.SendMessage("CheckMessageStream");
		Debug.Log("tournament should be available");
	}

	public virtual void  FinaliseRifles (){
		EnableRifleAccess();
		string msg = SWC_LangSet.instance.Current["TaskUpdate"]["AllRiflesPurchased"].ToString();
		string msg_choose = SWC_LangSet.instance.Current["TaskUpdate"]["CanChooseAnyRifle"].ToString();
		MM.gameObject.SendMessage("BAR_thumb",msg);
		MM.gameObject.SendMessage("BAR_thumb",msg_choose);
		MM.gameObject.SendMessage("CheckMessageStream");
		Debug.Log("rifles should be available");
	}

	public virtual void  FinaliseRifleAndPellets (){
		EnableRiflePelletAccess();
		// This pack adds 9000 pellets, matched by the "9000" in the notice below.
		MM.GivePlayerPurchasedPellets (9000);
		string msg = SWC_LangSet.instance.Current["TaskUpdate"]["AllRiflesPurchased"].ToString();
		string msg_choose = SWC_LangSet.instance.Current["TaskUpdate"]["CanChooseAnyRifle"].ToString();
		string msg_pellets = SWC_LangSet.instance.Current["TaskUpdate"]["XPelletsAdded"].ToString();
		msg_pellets = string.Format(msg_pellets, "9000");
		MM.gameObject.SendMessage("BAR_thumb",msg);
		MM.gameObject.SendMessage("BAR_thumb",msg_choose);
		MM.gameObject.SendMessage("BAR_thumb",msg_pellets);
		MM.gameObject.SendMessage("CheckMessageStream");
		Debug.Log("rifles and pellets should be available");
	}

	public virtual void  EnableTournamentAccess (){
		Debug.Log("This is called from billing manager to enable tournament acces if has one");
		// Tournament status is stored as an enum value, while the rifle flags below are ints set
		// to 1.
		persistence.instance.savefile.HAS_TOURNAMENT = base_savefile.TournamentStatus.Purchased;
		if(MM.debug_console_debug)
		{
			// When the menu's debug console is active, it is updated to mirror the unlock.
			MM.debug_console.purchases.turnON_tournament();
		}
	}

	public virtual void  EnableRifleAccess (){
		persistence.instance.savefile.HAS_RIFLES = 1;
		if(MM.debug_console_debug)
		{
			MM.debug_console.purchases.turnON_rifles();
		}
	}

	public virtual void  EnableRiflePelletAccess (){
		// The combined pack sets both its own flag and the plain rifles flag.
		persistence.instance.savefile.HAS_PELLETS_RIFLES = 1;
		persistence.instance.savefile.HAS_RIFLES = 1;
		if(MM.debug_console_debug)
		{
			MM.debug_console.purchases.turnONriflesPellets();
		}
	}
}
