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
		this.transform.localScale = new Vector3(this.origSize.x * (float)1.2, this.origSize.y * (float)1.2, this.origSize.z * (float)1.2);
	}

	public virtual void OnMouseExit()
	{
		this.transform.localScale = this.origSize;
	}
}
