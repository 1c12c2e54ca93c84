/*
 * Plain serializable triple of floats named x, y and f.
 */
using UnityEngine;

[System.Serializable]
public class recordeddot {
	public float x;
	public float y;
	public float f;
}
