/*
 * Makes an object act as a 3D menu button: hovering enlarges it to 1.2 times the scale captured in
 * Start, leaving restores it, and a click passes the object's name to camMenuChanger.
 */
using System;
using UnityEngine;

[Serializable]
public class menuButton3D : MonoBehaviour
{
	public camMenuChanger CAM_CHANGER;

	public Vector3 origSize;

	public virtual void Start()
	{
		this.origSize = this.transform.localScale;
	}

	public virtual void OnMouseDown()
	{
		this.CAM_CHANGER.TryChangeMainPosition(this.gameObject.name);
	}

	public virtual void OnMouseEnter()
	{
		this.transform.localScale = new Vector3(this.origSize.x * 1.2f, this.origSize.y * 1.2f, this.origSize.z * 1.2f);
	}

	public virtual void OnMouseExit()
	{
		this.transform.localScale = this.origSize;
	}
}
