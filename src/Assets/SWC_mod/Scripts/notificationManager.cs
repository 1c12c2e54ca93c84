/*
 * Offers named show and hide calls for three notifications (reload, shoot and setup), each passed
 * on to its own notificationAnimator.
 */
using UnityEngine;

[System.Serializable]
public class notificationManager : MonoBehaviour {

	/// <summary>
	/// All three fields must be assigned in the inspector, because the methods below call them
	/// without a null check.
	/// </summary>
	public notificationAnimator reload_notification;
	public notificationAnimator shoot_notification;
	public notificationAnimator setup_notification;

	public virtual void  SHOW_ReloadNotification (){
		reload_notification.StartGO();
	}
	
	public virtual void  HIDE_ReloadNotification (){
		reload_notification.StartCLOSE();
	}
	
	public virtual void  SHOW_ShootNotification (){
		shoot_notification.StartGO();
	}
	
	public virtual void  HIDE_ShootNotification (){
		shoot_notification.StartCLOSE();
	}
	
	public virtual void  SHOW_SetupNotification (){
		setup_notification.StartGO();
	}
	
	public virtual void  HIDE_SetupNotification (){
		setup_notification.StartCLOSE();
	}
}
