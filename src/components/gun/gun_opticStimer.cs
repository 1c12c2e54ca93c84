/*
 * Holds the gun's optic adjustment and the setup controls around it. Panels write per-frame steps
 * into H_tune and V_tune. DoTunerUpdates adds them into GUNbase.opticsTune, clamps both axes,
 * spins the two wheels, points the direction arrow and moves the hit-offset marker. The show and
 * hide methods toggle both panels, both bars, the info object and the backdrop. The sight methods
 * cycle GUNbase's sight sprite with wraparound.
 */
using UnityEngine;

[System.Serializable]
public class gun_opticStimer : MonoBehaviour {
	
	
	
	public float H_tune;
	public float V_tune;
	
	public GameObject panel_H;
	public GameObject panel_V;
	
	public GameObject H_obj;
	public GameObject V_obj;
	
	public float H_value;
	public float V_value;
	public tuner_bar H_bar;
	public tuner_bar V_bar;
	public gunBase GUNbase;
	
	public SpriteRenderer optics_back;
	public SpriteRenderer sights_back;
	
	
	public gun_opticDirections optic_direction;
	
	public GameObject optic_info;
	
	public float new_v;
	public float new_h;
	
	public virtual void Start () {
		DoTunerUpdates();
	}
	
	
	public virtual void ShowFinetuners(){
		TurnHorisontal(true);
		TurnVertical(true);
		
		H_bar.gameObject.SetActive(true);
		V_bar.gameObject.SetActive(true);
		
		float newa = 0.5f;
		Color col = optics_back.color;
		col.a = newa;
		optics_back.color = col;
		
		optic_info.SetActive(true);
	}
	
	public virtual void HideFinetuners(){
		TurnHorisontal(false);
		TurnVertical(false);
		
		H_bar.gameObject.SetActive(false);
		V_bar.gameObject.SetActive(false);
		
		float newa = 0;
		Color col = optics_back.color;
		col.a = newa;
		optics_back.color = col;
		
		optic_info.SetActive(false);
	}
	
	public virtual void TurnHorisontal(bool stt){
		panel_H.SetActive(stt);
	}
	
	public virtual void TurnVertical(bool stt){
		panel_V.SetActive(stt);
	}
	
	public virtual void ChangeSight_L(){
	
		int len = GUNbase.targetSprite.Length;
		int Lend = GUNbase.targetSprite.Length-1;
		int cSpr = GUNbase.selectedSprite;
		
		// Wraps from the first sight to the last, e.g. index 0 of 4 sprites becomes 3.
		if(cSpr <= 0){
			cSpr = Lend;
		} else {
			cSpr--;
		}
		
		GUNbase.selectedSprite = cSpr;
		GUNbase.ChangeToSight(cSpr);
		Debug.Log("< sight Left choose");
	}
	
	public virtual void ChangeSight_R(){
		int len = GUNbase.targetSprite.Length;
		int Lend = GUNbase.targetSprite.Length-1;
		int cSpr = GUNbase.selectedSprite;
		
		// Wraps from the last sight back to index 0.
		if(cSpr >= Lend){
			cSpr = 0;
		} else {
			cSpr++;
		}
		
		GUNbase.selectedSprite = cSpr;
		GUNbase.ChangeToSight(cSpr);
		Debug.Log("> sight right choose");
	}
	
	public virtual void DoTunerUpdates(){
		//Horisontal change
		GUNbase.opticsTune.x += H_tune;
		// The vertical step is subtracted, so a positive V_tune lowers opticsTune.y.
		GUNbase.opticsTune.y -= V_tune;
		
		
		//checking for border limits
		float lim = H_bar.GetMaxBarValue();
		
		// Both axes use the horizontal bar's maximum, kept 0.001 under it and never below 0.
		GUNbase.opticsTune.x = Mathf.Clamp(GUNbase.opticsTune.x, 0,lim-0.001f);
		GUNbase.opticsTune.y = Mathf.Clamp(GUNbase.opticsTune.y, 0,lim-0.001f);
		
		H_value = GUNbase.opticsTune.x;
		V_value = GUNbase.opticsTune.y;
		
		H_bar.input_main_value = H_value;
		V_bar.input_main_value = V_value;
		
		// The wheel turns -360 degrees per unit of lower_value, so 0.25 gives a quarter turn
		// backwards.
		float whe = -360*H_bar.lower_value;
		Vector3 rothe = H_obj.transform.localEulerAngles;
		rothe.y = whe;
		H_obj.transform.localEulerAngles = rothe;
		
		//wheel change
		float wtv = -360*V_bar.lower_value;
		Vector3 wheTV = V_obj.transform.localEulerAngles;
		wheTV.z = wtv;
		V_obj.transform.localEulerAngles = wheTV;
		
		CalculateTunerDirectionArrow(H_tune,V_tune);
		
		
		if(GUNbase.pogodak_offset != null){
			UpdateOnTargeterToo(H_value,V_value);
		}
	}
	
	public virtual void UpdateOnTargeterToo(float HV, float VV){
		// Maps a tune of 40 to 0 and each further 40 to plus or minus 8, e.g. 60 gives 4. The
		// vertical result, negated, drives local x, and the horizontal result drives y.
		new_v = ((VV-40)/40)*8;
		new_h = ((HV-40)/40)*8;
		
		
		float hv = -new_v;
		Vector3 hverPosition = GUNbase.pogodak_offset.transform.localPosition;
		hverPosition.x = hv;
		GUNbase.pogodak_offset.transform.localPosition = hverPosition;
		
		
		float vv = new_h;
		Vector3 vverPosition = GUNbase.pogodak_offset.transform.localPosition;
		vverPosition.y = vv;
		GUNbase.pogodak_offset.transform.localPosition = vverPosition;
	}
	
	public virtual void CalculateTunerDirectionArrow(float HT, float VT){
		bool calc_on = false;
		int whichdir = 0;
		
		if(HT > 0){
			whichdir = 3;
			calc_on = true;
		} else if(HT < 0){
			whichdir = 1;
			calc_on = true;
		}
		
		// Vertical wins when both steps are nonzero because it is checked last; when both are
		// zero, the arrow keeps its last direction.
		if(VT > 0){
			whichdir = 0;
			calc_on = true;
		} else if (VT < 0){
			whichdir = 2;
			calc_on = true;
		}
		
		if(calc_on){
			optic_direction.SetArrowPointer(whichdir);
		}
	}
}
