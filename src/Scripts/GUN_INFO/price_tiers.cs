/*
 * Serializable holder of a float array that starts with two zero entries.
 */
using System;

[Serializable]
public class price_tiers {
	public float[] tier = new float[2];
}
