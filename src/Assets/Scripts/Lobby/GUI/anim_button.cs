/*
 * Drives a clickable 3D button through an Animator integer named status. ShowUI sets 1 and enables
 * the trigger collider, and HideUI disables the collider and sets 2. A click either sets 2, or
 * sets 3 and then 4 after 0.1 s, before sending messageItself to objectForMessage. While animating
 * is true, clicks and mouse-up do nothing; only SET_playing and UNSET_playing change that flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class anim_button : MonoBehaviour {
	public Animator anim;
	public bool animating;
	
	public BoxCollider triger_colider;
	
	public GameObject objectForMessage;
	public string messageItself;
		
	public bool hideAfterClick;
	
	public IEnumerator ShowUI() {
		
		if (anim.gameObject.activeInHierarchy) {
			anim.SetInteger("status", 1);
		}
			
		triger_colider.enabled = true;		
		yield return new WaitForSeconds(0.1f);
	}
	
	public void HideUI() {
		triger_colider.enabled = false;
		
		if (anim.gameObject.activeInHierarchy) {
			anim.SetInteger("status", 2);
		}
	}
	
	public void SET_playing() {
		animating = true;
	}
	
	public void UNSET_playing() {
		animating = false;
	}
	
	public IEnumerator OnMouseDown() {
		// Clicks are dropped entirely while gamemaster.instance exists and reports ignoreInput.
		if (gamemaster.instance != null && gamemaster.instance.ignoreInput) {
			yield break;
		}
		
		if (animating == false) {
			if (hideAfterClick) {
				anim.SetInteger("status", 2);
			} else {
				anim.SetInteger("status", 3);
				yield return new WaitForSeconds(0.1f); 
				anim.SetInteger("status", 4);
			}
			// With DontRequireReceiver, a target without a matching method is not an error. On the
			// non-hiding path this message is sent only after the 0.1 s wait.
			objectForMessage.SendMessage(messageItself, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnMouseUp() {
		if (animating == false) {
			anim.SetInteger("status", 4);				
		}
	}
	
	public IEnumerator TestStuff() {
		anim.SetInteger("status", 2);
		yield return new WaitForSeconds(2f);
		anim.SetInteger("status", 1);			
	}	
}
