using UnityEngine;

[System.Serializable]
public class InputMesh{
	public string name;	//ID od taj jednog inputa
	public string[] typez = new string[]{"text", "pass", "num", "list", "button"}; //tipovi; ovi koji p,osle nude jos opcija 
	/// <summary>
	/// This is an index into typez, so 1 means "pass".
	/// </summary>
	public int type; //ovisi od toga koja je opcija u tipu izabrana, indeks ovaj typez arraya prime vrijednost 
	public GameObject selektor;

	public Material selektorMaterial;
	public string tData; //tekst koji je unesen (hrpa charova)
	public string tFals; //silly thing. u slucaju da je tekst pass, upise se i u ovaj pa se provjerava s tData... jer se mijenja samo displayText..
	public TextMesh tMesh; // mesh u koji se ubacuje tekst 

	/// <summary>
	/// Alpha is below 1, so the selector is partly see-through.
	/// </summary>
	public Color oColor = new Color (0.41f, 0.41f, 0.41f, 0.77f); //rgb+alpha, boja od selektora ciste, i kad je plocica selektora oko nazivia
	public Color eColor = new Color (0f, 0.9f, 0.0f, 0.5f); //edited color
	
	public bool edited = false; //je li se dogodilo da je itko mijenjao
	
	public virtual void INIT(){
		// This overwrites any eColor set in the Inspector with the default.
		eColor = new Color (0f, 0.9f, 0.0f, 0.5f);
		edited = false; 
		}
	
	}
