/*
 * Drives one level lamp: going online moves the object to one fixed local z depth and shows only
 * the green sprite, and going offline moves it to another fixed depth and shows only the red
 * sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class LED_gunLevel : MonoBehaviour
{
	public SpriteRenderer red_light;

	public SpriteRenderer grn_light;

	private float on_pos;

	private float of_pos;

	/// <summary>
	/// Both depths are fixed here; SetOnline and SetOffline overwrite only z, so the lamp's x and y
	/// stay as placed.
	/// </summary>
	public LED_gunLevel()
	{
		this.on_pos = -0.5648212f;
		this.of_pos = -0.8385584f;
	}

	public virtual void SetOnline()
	{
		Vector3 stupov_pos = this.gameObject.transform.localPosition;
		stupov_pos.z = this.on_pos;
		this.gameObject.transform.localPosition = stupov_pos;
		this.GreenLight_ON();
	}

	public virtual void SetOffline()
	{
		Vector3 stupov_pos = this.gameObject.transform.localPosition;
		stupov_pos.z = this.of_pos;
		this.gameObject.transform.localPosition = stupov_pos;
		this.RedLight_ON();
	}

	public virtual void RedLight_ON()
	{
		this.red_light.enabled = true;
		this.grn_light.enabled = false;
	}

	public virtual void GreenLight_ON()
	{
		this.red_light.enabled = false;
		this.grn_light.enabled = true;
	}
}
