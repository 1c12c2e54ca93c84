/*
 * Drives a two-bar tuner display from input_main_value. Each frame while do_calculate_bar is set,
 * DoBarCalculations turns the value into a fraction of max_value and a fraction within the current
 * ten. It then shifts each bar's texture offset, writes the text, and plays kliktaj when the fine
 * digit changes. Start gives each bar its own material copy and then deactivates the object, so
 * nothing runs until something activates it.
 */
using UnityEngine;

[System.Serializable]
public class tuner_bar : MonoBehaviour {
	public TextMesh tuner_text;
	
	public GameObject upper_bar;
	public GameObject lower_bar;
	
	public float input_main_value;
	
	float max_value = 80f; // probably no point, since it means that it will change MAX for everything
	
	// resulting values
	float upper_value;
	public float lower_value;
	
	public bool do_calculate_bar;
	
	public int numberpad;
	public int old_int;
	public AudioSource kliktaj;
	public void Start() {
		// Because the loaded material is instantiated, the texture offsets set later change this
		// copy and not the asset in Resources.
		upper_bar.GetComponent<Renderer>().sharedMaterial = (Material)Instantiate(Resources.Load("mat/upperBar_mat", typeof(Material)));
		lower_bar.GetComponent<Renderer>().sharedMaterial = (Material)Instantiate(Resources.Load("mat/lowerBar_mat", typeof(Material)));		
		this.gameObject.SetActive(false);
	}
		
	public void Update() {
		if (do_calculate_bar) {
			DoBarCalculations();
		}
	}
	
	public float GetMaxBarValue() {
		return max_value;
	}
	
	// meat of this whole operation
	public void DoBarCalculations() {
		// 1. do calc for upper value
		upper_value = input_main_value / max_value;
		
		// 2. do calc for lower value 
		float skrati = input_main_value;
		// Example for 37.4: Floor gives 37, divided by 10 is 3.7, and the int cast gives 3.
		// desetke is 3.74, so lower_value is 0.74, kolko_1 becomes 7, and the text reads 3.7 with
		// the 3 at size 19.
		int kolko_10 = (int)(Mathf.Floor(skrati) / 10);
		float desetke = skrati / 10;
		lower_value = desetke - kolko_10;
		
		// UPDATE
		numberpad = (int)Mathf.Floor(upper_value * 10);
		
		// 3. clamp both to 0 - 1
		upper_value = Mathf.Clamp(upper_value, 0f, 1f);
		lower_value = Mathf.Clamp(lower_value, 0f, 1f);
		
		// The offset runs from 0.5 at value 0 down to 0 at value 1. numberpad is taken before
		// clamping, so input above max_value gives numberpad above 10.
		upper_bar.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.5f * (1f-upper_value), 0f);
		lower_bar.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.5f * (1f-lower_value), 0f);
		int kolko_1 = (int)Mathf.Floor((lower_value * 10));
		
		if (old_int != kolko_1) {
			MakeClick();
			old_int = kolko_1;
		}
		
		tuner_text.text = "<size=19>"+kolko_10+"</size>." + kolko_1;
	}
	
	
	public void MakeClick() {
		kliktaj.Play();
	}
}
