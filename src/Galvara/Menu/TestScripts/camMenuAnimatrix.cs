/*
 * MonoBehaviour with empty Start and Update, so it adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class camMenuAnimatrix : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
