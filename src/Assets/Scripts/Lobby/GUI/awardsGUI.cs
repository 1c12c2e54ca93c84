/*
 * Reveals a player's awards one by one, then their buttons. SetAwards activates the first lvl
 * award objects, pause_in_between seconds apart, and stores that count in level_limit.
 * Show_award_Buttons and Hide_award_Buttons use level_limit to stagger the buttons before the back
 * button. Level_2 to Level_4 pass the matching configured text to question.ShowAwardsCheck.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class awardsGUI : MonoBehaviour {
	
	public questionare question;
	
	public GameObject[] aWard;
	public anim_button[] aButton;
	public anim_button back_button;
	
	public int level_limit = 0;
	
	
	public float pause_in_between = 0.3f;
	public string good_shooter;
	public string great_shooter;
	public string master_shooter;
	
	public bool debug = true;
		
	public IEnumerator SetAwards(int lvl) {
		// Example: with 4 awards and lvl 6, lvl becomes 4 and awards 0 to 3 appear about 0.3 s
		// apart.
		if (lvl > aWard.Length) {
			lvl = aWard.Length; //  clamp to max awards
		}
		
		Dbg("setting awards for player level: ["+lvl+"] ");
		// At zero, level_limit keeps its previous value, so the button loops still use that value.
		if (lvl == 0) {
			Dbg("player level is zero so ignoring all award setups!");		
		}
		else {
			level_limit = lvl;
			for(int i = 0; i < level_limit; i++) {			
				aWard[i].SetActive(true);
				Dbg("\t> setting award: "+aWard[i].gameObject.name);
				
				yield return new WaitForSeconds(pause_in_between);
			}
		}
	}
	
	public IEnumerator Show_award_Buttons() {
		Dbg("show awards UI");
				
		// aButton is indexed up to level_limit, which only aWard.Length bounds, so aButton needs
		// at least that many entries. Each ShowUI runs as its own coroutine and is not waited for.
		for (int i = 0; i < level_limit; i++) {
			StartCoroutine(aButton[i].ShowUI());
			yield return new WaitForSeconds(pause_in_between);
		}	
		
		StartCoroutine(back_button.ShowUI());
		yield break;
	}
	
	public IEnumerator Hide_award_Buttons() {
		Dbg("hide awards UI");
		
		for (int i = 0; i < level_limit; i++) {
			aButton[i].HideUI();
			yield return new WaitForSeconds(pause_in_between);
		}
		back_button.HideUI();
		yield break;
	}
	
	public void Level_2() {
		Dbg("show explanation for level: GOOD");
		question.ShowAwardsCheck(good_shooter);
	}
	public void Level_3() {
		Dbg("show explanation for level: GREAT");
		question.ShowAwardsCheck(great_shooter);
	}
	public void Level_4() {
		Dbg("show explanation for level: MASTER");
		question.ShowAwardsCheck(master_shooter);
	}
	
	
	public void Dbg(string msg) { if (debug) { Debug.Log(gameObject.name +".[awardsGUI] "+ msg); }}
}
