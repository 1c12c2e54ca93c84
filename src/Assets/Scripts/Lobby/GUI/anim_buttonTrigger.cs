/*
 * Maps hover and press events to the Animator status integer (enter 3, exit 4, down 5, up 6) and
 * ignores them while animating is true. ShowButton and HideButton set 1 and 2 for outside callers.
 * ShowButtonOver and ShowButtonExit drive the same states as hover enter and exit, but they also
 * set or clear clicked. Only those two methods and Start change clicked.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class anim_buttonTrigger : MonoBehaviour {
	public Animator anim;
	public bool animating;
	public bool clicked;
	
	
	public void Start() {
		clicked = false;
	}
	
	public void ShowButton() {		
		anim.SetInteger("status", 1);
	}
	
	public void ShowButtonOver() {
		clicked = true;
		anim.SetInteger("status", 3);
	}
	
	public void ShowButtonExit() {
		clicked = false;
		anim.SetInteger("status", 4);
	}
	
	public void HideButton() {		
		anim.SetInteger("status", 2);
	}
	
	public void SET_playing() {
		animating = true;
	}
	
	public void UNSET_playing() {
		animating = false;
	}
	
	public void Update() {
		return;
	}
	
	public void OnMouseEnter() {		
		if (animating == false) {		
			anim.SetInteger("status", 3);
		}
	}
	
	public void OnMouseExit() {
		if (animating == false) {
			anim.SetInteger("status", 4);
		}
	}
	
	public void OnMouseDown() {
		if (animating == false) {
			anim.SetInteger("status", 5);
		}
	}
	
	public void OnMouseUp() {
		if (animating == false) {
			anim.SetInteger("status", 6);
		}
	}
	
	
	public IEnumerator TestStuff() {
		anim.SetInteger("status", 2);
		yield return new WaitForSeconds(2f);
		anim.SetInteger("status", 1);		
	}	
}
