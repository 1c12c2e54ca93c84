/*
 * Fades a cover renderer's alpha: openness 1 makes the cover transparent and 0 makes it opaque.
 * Each animation starts from the current openness.
 */
using System.Collections;
using UnityEngine;

//the sight's blink: a cover over the sight view, opened and closed over a short time
[System.Serializable]
public class nishanTreptaj : MonoBehaviour {
	public Renderer pokrov;
	public float trajanje = 0.25f;
	public float otvorenost;

	public virtual void SetClosed() {
		SetOpenness(0f);
	}

	public virtual IEnumerator DoOpeningAnimation() {
		yield return StartCoroutine(Animate(otvorenost, 1f));
	}

	public virtual IEnumerator DoClosingAnimation() {
		yield return StartCoroutine(Animate(otvorenost, 0f));
	}

	IEnumerator Animate(float from, float to) {
		float start = Time.time;
		while (Time.time - start < trajanje) {
			SetOpenness(Mathf.Lerp(from, to, (Time.time - start) / trajanje));
			yield return null;
		}
		// The loop ends before reaching the target, and a trajanje of 0 skips it, so the end value
		// is set here.
		SetOpenness(to);
	}

	void SetOpenness(float o) {
		otvorenost = o;
		Color c = pokrov.material.color;
		c.a = 1f - o;
		pokrov.material.color = c;
	}
}
