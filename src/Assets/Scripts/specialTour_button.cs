/*
 * On click, passes its comm string to the tournament composition's ExecuteButton.
 */
using UnityEngine;
[System.Serializable]
public class specialTour_button : MonoBehaviour {
	public specialTour_composition jalrato;
	public string comm;
	
	public virtual void  Start (){
		
	}
	public virtual void  OnMouseDown (){
		jalrato.ExecuteButton(comm);
	}
}
