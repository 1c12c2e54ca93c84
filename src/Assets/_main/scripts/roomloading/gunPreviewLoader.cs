/*
 * Spawns one randomly chosen gun prefab as a child of this object for preview.
 */
using System;
using UnityEngine;

[Serializable]
public class gunPreviewLoader : MonoBehaviour
{
	public GameObject[] guns;

	public GameObject gun;

	public TextMesh textM;

	public virtual void Start()
	{
	}

	/// <summary>
	/// The int Random.Range excludes its upper bound, so the index stays within guns; the copy then
	/// gets a fixed scale of 19 with zero local position and rotation.
	/// </summary>
	public virtual void LoadRandomGUN()
	{
		int index = UnityEngine.Random.Range(0, this.guns.Length);
		this.gun = (GameObject)UnityEngine.Object.Instantiate(this.guns[index]);
		this.gun.transform.parent = this.gameObject.transform;
		this.gun.transform.localScale = new Vector3(19f, 19f, 19f);
		this.gun.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.gun.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
	}
}
