/*
 * Dresses a player model from save data. SetSuit writes the name and country text, converts two
 * hex colour strings to tint two suit materials, and loads a flag texture from Resources by
 * lower-cased country code. After one frame it deactivates its own GameObject, so it must run as a
 * coroutine on an active object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class setSuit_shooting : MonoBehaviour 
{
	public hex_convert hexxen = new hex_convert();

	public GameObject suit_color_A;
	public GameObject suit_color_B;
	public TextMesh suit_player_name;
	public TextMesh suit_player_cnty;
	public GameObject suit_player_flag;

	public virtual IEnumerator SetSuit(persistence per)
	{
		suit_player_name.text = per.savefile.PLAYER_NAME;
		suit_player_cnty.text = per.savefile.PLAYER_COUNTRY;
		
		Color color_A = hexxen.HexToRGB(per.savefile.PLAYER_COLORS[0]);
		Color color_B = hexxen.HexToRGB(per.savefile.PLAYER_COLORS[1]);

		// sharedMaterial edits the material asset itself, so every renderer that uses it changes
		// colour too.
		suit_color_A.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", color_A);
		suit_color_B.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", color_B);

		string CD = per.savefile.PLAYER_COUNTRY.ToLower();
		string flag_hirespath = "flags/hires/" + CD;
		
		Texture2D flag = (Texture2D) Resources.Load( flag_hirespath , typeof(Texture2D)); 

	
		suit_player_flag.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", flag);
		
		yield return new WaitForEndOfFrame();

		Debug.Log("SUIT should be setup, turning off render camera NOW");

		gameObject.SetActive(false);
	}
	
}
