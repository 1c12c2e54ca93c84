using UnityEngine;
using System.Collections;

[System.Serializable]
public class precisionGUI : MonoBehaviour {
//this is evolution of precision indicator, showing u_value of shot by indicating rotation of x lines ingame
	
	public 	Transform					horizontalLine;
	public 	Transform					verticalLine;
	public 	Transform					centerfor;
	public 	float						U_value			= 0.5f;
	public 	float						V_value			= 0.5f;
	public 	bool						doesUpdate		= true;
	public 	float						offset			= 3.5f;
	
	public 	SpriteRenderer[]			spritekeeper;
	
	// Use this for initialization
	public virtual void  Start (){
		
		MakeGUIinvisible();
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
		if(doesUpdate){
			UpdatLinesPosition();
		}
		
	}
	
	public virtual void  UpdatLinesPosition (){
		
		//horizontal
		
		float hlinePos				= offset*U_value; 
		Vector3 hlineVec 			= horizontalLine.localPosition;
		hlineVec.y					= hlinePos;
		horizontalLine.localPosition = hlineVec;
		
		//vertical
		float vlinePos				= offset*V_value; 
		Vector3 vlineVec 			= verticalLine.localPosition;
		vlineVec.x					= vlinePos;
		verticalLine.localPosition 	= vlineVec;
		
		// The centre marker sits where the two lines cross.
		centerfor.localPosition 	= new Vector3(verticalLine.localPosition.x, horizontalLine.localPosition.y, 0);
	}
	
	public virtual IEnumerator  FadeInGUI (){
		
		//here we show the GUI
		float t = 0;
		// Alpha rises by 3 per second, so the fade takes about a third of a second. Alpha is
		// written as t, which can slightly exceed 1 on the last step.
		while(t<1){
			
			t += 3*Time.deltaTime;
			var x = 0;
			while(x<spritekeeper.Length){
				float alpha 						= t;
				Color clr 							= spritekeeper[x].color;
				clr.a								= alpha;
				spritekeeper[x].color 				= clr;
				x++;
			}
			
			yield return null;
		}
	}
	
	public virtual void  MakeGUIinvisible (){
		
		//make invisible before showing
		for (int x = 0; x < spritekeeper.Length; x++){
			float alpha 						= 0;
			Color clr 							= spritekeeper[x].color;
			clr.a								= alpha;
			spritekeeper[x].color 				= clr;
		}
	}
	
	/// <summary>
	/// Alpha always starts from full, whatever the sprites currently show, and drops at 3 per
	/// second.
	/// </summary>
	public virtual IEnumerator  FadeOutGUI (){
		
		//and here we hide the GUI
		float t = 1;
		while(t> 0){		
		t 						-= 3*Time.deltaTime;
			var x = 0;
			while(x<spritekeeper.Length){
				float alpha 						= t;
				Color clr 							= spritekeeper[x].color;
				clr.a								= alpha;
				spritekeeper[x].color 				= clr;
				x++;
			}
			yield return null;
		}
	}

}
