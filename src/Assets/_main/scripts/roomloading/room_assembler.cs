/*
 * Holds the placement transforms of a room prefab, which shootingGallery_manager reads after
 * spawning that room.
 */
using System;
using UnityEngine;

[Serializable]
public class room_assembler : MonoBehaviour
{
	public assemblypositions assemblyPosition;

	public room_assembler()
	{
		this.assemblyPosition = new assemblypositions();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
