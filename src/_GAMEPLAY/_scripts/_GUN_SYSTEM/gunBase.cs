/*
 * Base component for a gun model. It holds the parts that move when the gun opens, the sight
 * sprites and the trigger references, and registers itself with the gamemaster as either the
 * master gun or the slave gun used in shooting mode. Editor calls to CaptureClosed and
 * CaptureOpened store each part's closed and open local pose. Updater, or the Animate_GUN_open and
 * Animate_GUN_close coroutines, then blend every part between those two poses. Both registration
 * methods load the optics and sight choice from the save file and show that sight, so targetSprite
 * must already hold renderers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[ExecuteInEditMode]
public class gunBase : MonoBehaviour {

gamemaster GM;
public string gunname = string.Empty;

//kontroliranje animacije gun opening i closing
public float opennes;

/// <summary>
/// Each entry pairs a part with its closed and open pose; its T and R flags choose whether
/// position, rotation or both are driven.
/// </summary>
public List<openelementz> elementz = new List<openelementz>();

public SpriteRenderer target_1;
public SpriteRenderer target_2;
public SpriteRenderer target_3;

/// <summary>
/// Sight renderers indexed by selectedSprite; ChangeToSight enables one of them and NoSights
/// disables all of them.
/// </summary>
public SpriteRenderer[] targetSprite;
public int selectedSprite = 0;
public Vector2 opticsTune;
public Vector2 sight_tune;

public Transform trigger_ob;
public float trigger_minRot;
public float trigger_maxRot;
public float triggerCurentRot;

	public int gun_level;

	public bool edit_mode = false;

	public GameObject pogodak_offset;

	public GameObject h_ob;
	public GameObject v_ob;
	public float h_value;
	public float v_value;

	public float rot_value;

	/// <summary>
	/// Set to true by SET_AS_MASTER and to false by SET_AS_SLAVE.
	/// </summary>
	bool MASTER = false;

	public float openingAnimationSpeed=5;

public virtual void  Start (){



}

	/// <summary>
	/// Worked example: gun_level 7 gives 0.7, which gunMovement turns into a scatt variation of
	/// 0.58.
	/// </summary>
	public virtual float GetGunLevelStrength(){
		//find gun level and cast it to 0.0f to 1.0f domain
		//level must be 0 to 10
		float strength = (float)gun_level*0.1f;
		Debug.Log("returning rifle level of strength " + strength);
		return strength;
	}


	public virtual void SET_AS_MASTER(){
		MASTER = true;
		Debug.Log("setting this gun as a MASTER, and loading optics settings");
		// Both roles find the gamemaster by its tag, so an object tagged GAMEMASTER carrying that
		// component must exist.
		GM = (gamemaster)GameObject.FindWithTag("GAMEMASTER").GetComponent(typeof(gamemaster));
		GM.master_gun_base = (gunBase)this.gameObject.GetComponent(typeof(gunBase));

		opticsTune = GM.persist.savefile.GUN_CUSTOMISE_OPTICS;
		selectedSprite = GM.persist.savefile.GUN_CUSTOMISE_SIGHT;
		// The saved sight index must be a valid slot of targetSprite, because ChangeToSight
		// indexes it directly.
		ChangeToSight(selectedSprite);
		pogodak_offset = GameObject.FindWithTag("targetOFFSET");
	}


	public virtual void SET_AS_SLAVE(GameObject camm){
		MASTER = false;
		Debug.Log("setting this gun as a SLAVE, and loading optics settings");
		GM = (gamemaster)GameObject.FindWithTag("GAMEMASTER").GetComponent(typeof(gamemaster));
		GM.slave_gun_base = (gunBase)this.gameObject.GetComponent(typeof(gunBase));

		opticsTune = GM.persist.savefile.GUN_CUSTOMISE_OPTICS;
		selectedSprite = GM.persist.savefile.GUN_CUSTOMISE_SIGHT;

		ChangeToSight(selectedSprite);

		//set sights offset
		GM.GUN_kontrole.targetOffset = sight_tune;

		//assign trigger to it's module
		GM.gun_trigger.GB = (gunBase)this.gameObject.GetComponent(typeof(gunBase));

		// Looks for a child container named pozicije_cam, moves the given camera onto the
		// 03_okidach marker inside it and parents the camera to the gun, then destroys the
		// container.
		foreach(Transform child in this.gameObject.transform)
		 {
			 if(child.gameObject.name == "pozicije_cam")
			 {



				 Debug.Log("setting trigger cam and erasing garbage..");
				 foreach(Transform pos_in_list in child.gameObject.transform)
				 {
					 if(pos_in_list.gameObject.name == "03_okidach")
					 {
						 Debug.Log("found trigger positions!..");
						 camm.transform.position = pos_in_list.gameObject.transform.position;
						 camm.transform.rotation = pos_in_list.gameObject.transform.rotation;

						 // Parenting to the gun rather than to the marker keeps the camera alive
						 // when its container is destroyed just below.
						 camm.transform.parent = this.transform;
					 }
				 }

				 // Unity defers Destroy to the end of the frame, so removing the child while
				 // iterating the transform does not disturb this loop.
				 GameObject.Destroy(child.gameObject);
			 }
		 }

		 Debug.Log("<color=red> slave (SHOOTING MODE) gun is setup and ready </color>");

	}

	public virtual void PLACE_TRIGGER_CAM(GameObject cam){


	}


public virtual void  Updater (){
// Drives every part from opennes on each call: 0 gives the closed pose, 1 the open pose, and Lerp
// clamps anything outside that range. Nothing moves while edit_mode is set, so parts can be posed
// by hand, and entries without an object are skipped.
if(!edit_mode)
{
	//movables STUFF
	for(int i=0;i<elementz.Count;i++)
	{
		//if not empty
		if(elementz[i].ob!=null)
		{
			//lerp this movable

			//position
			if(elementz[i].T)
				elementz[i].ob.transform.localPosition = Vector3.Lerp(elementz[i].closed_pos, elementz[i].open_pos, opennes);

			//rotation
			if(elementz[i].R)
				elementz[i].ob.transform.localRotation = Quaternion.Lerp(elementz[i].closed_rot, elementz[i].open_rot, opennes);
		}
	}
}
}




/// <summary>
/// Appends a blank entry named by its index, so a list of three gains _element_3.
/// </summary>
public virtual void  AddNewMovable (){
	int list_index = elementz.Count;
	elementz.Add(new openelementz());
	elementz[list_index] = new openelementz();
	elementz[list_index].name = "_element_" + list_index;
}
public virtual void  RemoveMovable ( int i  ){
	elementz.RemoveAt(i);
}
public virtual void  RemoveAllParts (){
	elementz.Clear();
}
	/// <summary>
	/// Leaves three empty slots, which must be filled with renderers before ChangeToSight or
	/// NoSights runs.
	/// </summary>
	public virtual void  InitTargetingSprites (){
		selectedSprite = 0;
		targetSprite= new SpriteRenderer[3];
	}
		/// <summary>
		/// An empty array makes NoSights do nothing.
		/// </summary>
		public virtual void  DeInitTargetingSprites (){
			selectedSprite = 0;
			targetSprite= new SpriteRenderer[0];
		}


		/// <summary>
		/// i must be a valid index whose slot holds a renderer.
		/// </summary>
		public virtual void  ChangeToSight ( int i  ){
			NoSights();
			targetSprite[i].enabled = true;
		}
		public virtual void  NoSights (){
			for(int i=0;i<targetSprite.Length;i++)
				targetSprite[i].enabled = false;
		}








/// <summary>
/// Stores each part's current local pose as its closed pose. Parts without an object, or marked
/// nocap, keep their old values, and only the enabled T/R channels are captured. The entry also
/// takes the object's name.
/// </summary>
public virtual void  CaptureClosed (){
	Debug.Log("CAPTURING... closed positions...");
	for(int i=0;i<elementz.Count;i++)
	{
		if(elementz[i].ob == null)
			Debug.Log("couldn't capture object's position because object [ " + i + " ] is not present!!");
		else
		if(elementz[i].nocap == true)
			Debug.Log("object [ "+i+" ] is set to nocap!!, no capture happened here");
		else
		{
			if(elementz[i].T)
			{
				elementz[i].closed_pos = elementz[i].ob.transform.localPosition;
				Debug.Log("object [ " + i + " ] position is captured at! T> " + elementz[i].closed_pos);
			}
			if(elementz[i].R)
			{
				elementz[i].closed_rot = elementz[i].ob.transform.localRotation;
				Debug.Log("object [ " + i + " ] position is captured at! R> " + elementz[i].closed_rot);
			}
			elementz[i].name = elementz[i].ob.name;
		}
	}
}
/// <summary>
/// Same as CaptureClosed but writes the open pose, so the parts must be posed open before it is
/// called.
/// </summary>
public virtual void  CaptureOpened (){
	Debug.Log("CAPTURING... open positions...");
	for(int i=0;i<elementz.Count;i++)
	{
		if(elementz[i].ob == null)
			Debug.Log("couldn't capture object's position because object [ " + i + " ] is not present!!");
		else
		if(elementz[i].nocap == true)
			Debug.Log("object [ "+i+" ] is set to nocap!!, no capture happened here");
		else
		{
			if(elementz[i].T)
			{
				elementz[i].open_pos = elementz[i].ob.transform.localPosition;
				Debug.Log("object [ " + i + " ] position is captured at! T> " + elementz[i].open_pos);
			}
			if(elementz[i].R)
			{
				elementz[i].open_rot = elementz[i].ob.transform.localRotation;
				Debug.Log("object [ " + i + " ] position is captured at! R> " + elementz[i].open_rot);
			}
			elementz[i].name = elementz[i].ob.name;
		}
	}
}

/// <summary>
/// Blends once per frame from closed to open; with openingAnimationSpeed 5, t reaches 1 after about
/// 0.2 seconds. The last step may push t past 1, which Lerp clamps to the open pose. opennes is not
/// changed.
/// </summary>
public virtual IEnumerator   Animate_GUN_open (){
	Debug.Log("animating gun openning for pellet add");

	float t=0;
	while(t<1)
	{
		t+= openingAnimationSpeed*Time.deltaTime;

		for(int i=0; i< elementz.Count; i++)
		{
				if(elementz[i].ob == null)
					continue;

				if(elementz[i].T)
					elementz[i].ob.transform.localPosition = Vector3.Lerp(elementz[i].closed_pos, elementz[i].open_pos, t);

				if(elementz[i].R)
					elementz[i].ob.transform.localRotation = Quaternion.Lerp(elementz[i].closed_rot, elementz[i].open_rot, t);
		}
		yield return null;
	}
}
/// <summary>
/// Mirror of Animate_GUN_open, blending from the open pose to the closed pose.
/// </summary>
public virtual IEnumerator   Animate_GUN_close (){
	Debug.Log("animating gun closing after pellet add");

	float t=0;
	while(t<1)
	{

		t+= openingAnimationSpeed*Time.deltaTime;

		for(int i=0; i< elementz.Count; i++)
		{
				if(elementz[i].ob == null)
					continue;

				if(elementz[i].T)
					elementz[i].ob.transform.localPosition = Vector3.Lerp(elementz[i].open_pos, elementz[i].closed_pos, t);

				if(elementz[i].R)
					elementz[i].ob.transform.localRotation = Quaternion.Lerp(elementz[i].open_rot, elementz[i].closed_rot, t);
		}
		yield return null;
	}
}


}
