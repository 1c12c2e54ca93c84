/*
 * Runs purchases and ownership checks through the Store AppStore class and passes each paid result
 * to the matching finalise method on shopMonitor.instance. Init replays owned unlocks and Purchase
 * handles one buy. The instance methods only forward fixed product ids to Purchase, so
 * shopMonitor.instance must exist before any of them runs.
 */
using System;
using UnityEngine;
using Store;

//the game's wrapper around the app store: asks the store, and on a paid answer finalises the purchase in shopMonitor
[Serializable]
public class SWC_BillingManager : MonoBehaviour {

	const string TournamentProduct = "com.shootingworldcup.rifle.tournament_participation";
	const string RiflesProduct = "com.shootingworldcup.rifle.all_air_rifles";
	const string RiflesPelletsProduct = "com.shootingworldcup.rifle.rifles_and_pellets";

	//restores the products the player owns
	public static void Init() {
		Debug.Log("SWC_BillingManager: checking owned products");
		if (IsTournamentPurchased()) {
			shopMonitor.instance.EnableTournamentAccess();
		}
		if (IsRiflesPurchased()) {
			shopMonitor.instance.EnableRifleAccess();
		}
		if (IsRiflesPelletsPurchased()) {
			shopMonitor.instance.EnableRiflePelletAccess();
		}
	}

	public static void Purchase(string productId) {
		Debug.Log("SWC_BillingManager: purchasing " + productId);
		// An unpaid answer logs and returns before any shopMonitor call, so nothing is finalised.
		if (!AppStore.Purchase(productId)) {
			Debug.Log("SWC_BillingManager: purchase of " + productId + " is not paid");
			return;
		}
		switch (productId) {
		case TournamentProduct:
			shopMonitor.instance.FinaliseTournamentAccess();
			break;
		case RiflesProduct:
			shopMonitor.instance.FinaliseRifles();
			break;
		case RiflesPelletsProduct:
			shopMonitor.instance.FinaliseRifleAndPellets();
			break;
		// Any id that is not one of the three constants is treated as a pellet pack.
		default:
			//pellet packs name their amount: ...rifle.1250_pellets
			string pack = productId.Substring(productId.LastIndexOf('.') + 1);
			// The last dot-separated segment is cut at its first underscore: 500_pellet gives 500
			// and 1250_pellets gives 1250. The segment must be digits followed by an underscore,
			// or this line throws.
			shopMonitor.instance.FinalisePellets(int.Parse(pack.Substring(0, pack.IndexOf('_'))));
			break;
		}
	}

	public static bool IsTournamentPurchased() {
		return AppStore.IsOwned(TournamentProduct);
	}

	public static bool IsRiflesPurchased() {
		return AppStore.IsOwned(RiflesProduct);
	}

	public static bool IsRiflesPelletsPurchased() {
		return AppStore.IsOwned(RiflesPelletsProduct);
	}

	//the billing test panel's buttons
	public virtual void AddPellets_500() {
		Purchase("com.shootingworldcup.rifle.500_pellet");
	}
	public virtual void AddPellets_1250() {
		Purchase("com.shootingworldcup.rifle.1250_pellets");
	}
	public virtual void AddPellets_2250() {
		Purchase("com.shootingworldcup.rifle.2250_pellets");
	}
	public virtual void AddPellets_3500() {
		Purchase("com.shootingworldcup.rifle.3500_pellets");
	}
	public virtual void AddPellets_5000() {
		Purchase("com.shootingworldcup.rifle.5000_pellets");
	}
	public virtual void Buy_TournamentAccess() {
		Purchase(TournamentProduct);
	}
	public virtual void Buy_AllRifles() {
		Purchase(RiflesProduct);
	}
	public virtual void Buy_RiflesAndPellets() {
		Purchase(RiflesPelletsProduct);
	}
}
