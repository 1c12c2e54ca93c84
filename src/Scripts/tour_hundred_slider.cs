/*
 * Lets the player drag a long list up and down with the mouse. PreSetupSlider must be called with
 * the entry count to set how far the list may scroll. LateUpdate clamps the list to that range and
 * then applies the drag. A press records the pointer's viewport position and the list's starting
 * position, and each frame moves the list by the viewport distance dragged times moving_speed.
 * Releasing the button or leaving the collider ends the drag.
 */
using System;

using UnityEngine;

[Serializable]
public class tour_hundred_slider : MonoBehaviour
{
	public GameObject sliding_list;

	public float moving_speed = 4;

	public Camera kamera;

	private float sliding_limit;

	private bool movable;

	private Vector3 dragStartPositionWorld;

	private Vector3 slidingListOldPosition;
	
	public void PreSetupSlider(int num)
	{
		if ( num > 10)
		{
			// Ten rows fit without scrolling; for 15 entries the limit is 5 * 0.22 + 0.11 = 1.21
			// local units.
			sliding_limit = (num - 10) * 0.22f + 0.11f;
		}
		else
		{
			sliding_limit = 0;
		}

		Debug.Log( "Max y sliding limit for slider list is: " + sliding_limit);
	}

	public void LateUpdate()
	{
		Vector3 p = sliding_list.transform.localPosition;
		// The clamp runs before SliderUpdate, so a drag past the end is pulled back on the next
		// frame.
		p.y = Mathf.Clamp(sliding_list.transform.localPosition.y, 0, sliding_limit);
		sliding_list.transform.localPosition = p;

		SliderUpdate();
	}
	
	public void SliderUpdate()
	{
		if ( movable )
		{
			RaycastHit hit = new RaycastHit();
			Ray screenRay = kamera.ScreenPointToRay(Input.mousePosition);
			
			// The list moves only while the pointer ray hits some collider; otherwise it stays
			// where it was.
			if ( Physics.Raycast( screenRay, out hit) )
			{
				Vector3 dragCurrentPosition = kamera.ScreenToViewportPoint(Input.mousePosition);
				
				Vector3 p = slidingListOldPosition;
				// The move is measured from the positions saved at press time, not frame to frame:
				// dragging from viewport y 0.5 to 0.6 with speed 4 gives +0.4.
				p.y += ( dragStartPositionWorld.y - dragCurrentPosition.y ) * -moving_speed;
				sliding_list.transform.localPosition = p;
			}
		}
	}

	public void OnMouseEnter()
	{
	}

	public void OnMouseExit()
	{
		ResetTrigger();
	}
	
	public void OnMouseDown()
	{		
		// Ignores repeated presses during a drag so the saved start positions are not replaced.
		if ( !movable)
		{
			RegisterFirstTouch();
			movable = true;
			
			slidingListOldPosition = sliding_list.transform.localPosition;
		}
	}

	public void OnMouseUp()
	{
		ResetTrigger();
	}

	public void ResetTrigger()
	{
		Debug.Log( "tour_hundred_slider: reset movement" );
		dragStartPositionWorld = Vector3.zero;
		movable = false;
	}

	public void RegisterFirstTouch()
	{
		Debug.Log("RegisterFirstTouch()");
		RaycastHit hit = new RaycastHit();
		Ray screenRay = kamera.ScreenPointToRay(Input.mousePosition);
		
		if ( Physics.Raycast( screenRay, out hit) )
		{
			dragStartPositionWorld = kamera.ScreenToViewportPoint(Input.mousePosition);
		}
	}
}
