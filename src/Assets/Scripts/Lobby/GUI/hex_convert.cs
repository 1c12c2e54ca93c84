/*
 * Converts a Color to a six-digit uppercase hex string and back. Alpha is dropped on the way out
 * and set to 1 on the way in.
 */
using System;
using System.Globalization;
using UnityEngine;

//colors as "RRGGBB" hex strings, as the savefile keeps them
[Serializable]
public class hex_convert {

	public virtual Color HexToRGB(string hex) {
		float r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
		float g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
		float b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
		return new Color(r, g, b, 1f);
	}

	public virtual string RGBToHex(Color color) {
		return ToHex(color.r) + ToHex(color.g) + ToHex(color.b);
	}

	private string ToHex(float c) {
		// Clamps to 0-1 and rounds, so 0.5 gives 128, written 80.
		return Mathf.RoundToInt(Mathf.Clamp01(c) * 255f).ToString("X2");
	}
}
