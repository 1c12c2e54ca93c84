using UnityEngine;

[System.Serializable]
public class menuNotifications : MonoBehaviour {
	// this is the main questNotification GUI manager

	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}

}
