/*
 * Fires the GO_open or GO_close trigger on the assigned Animator, opening or closing one
 * notification.
 */
using UnityEngine;

[System.Serializable]
public class notificationAnimator : MonoBehaviour {

	public Animator anim;
	
	public virtual void StartGO(){
		anim.SetTrigger("GO_open");
	}
	
	public virtual void StartCLOSE(){
		anim.SetTrigger("GO_close");
	}
}
