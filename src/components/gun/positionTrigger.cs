/*
 * When raycasted, logs a hit and sends ChangePosition with trigerToPos to the changer object.
 */
using UnityEngine;

[System.Serializable]
public class positionTrigger : MonoBehaviour { 

	public int trigerToPos;
	public GameObject changer;
	
	public virtual void Raycasted () {
		Debug.Log("We hit!");
		
		changer.SendMessage("ChangePosition",trigerToPos);
	}
}
