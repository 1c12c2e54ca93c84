using UnityEngine;

//bar that shows a share (0-1) by its scale in x, as levelLoader's progress bar
[System.Serializable]
public class percentageBar : MonoBehaviour {
	public Transform bar;
	public TextMesh percent_text;

	public virtual void SetWithFloat(float share) {
		share = Mathf.Clamp01(share);
		Vector3 scale = bar.localScale;
		scale.x = share;
		bar.localScale = scale;
		percent_text.text = (int)(share * 100f) + " %";
	}
}
