/*
 * Holds up and down sprites and colliders; stimungCam reads the sprites, and both methods are
 * empty.
 */
using UnityEngine;


[System.Serializable]
public class stimungChanger : MonoBehaviour 
{
	public SpriteRenderer upSprite;
	public SpriteRenderer downSprite;

	public GameObject upCollider;
	public GameObject downCollider;

	public virtual void Start()
	{
		
	}

	public virtual void ChangePosition(int to)
	{

	}
}
