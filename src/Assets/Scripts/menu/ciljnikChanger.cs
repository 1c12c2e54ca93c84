/*
 * Steps through the ciljnici array one entry at a time, tracking the index in curent_ciljnik,
 * deactivating the entry it leaves and activating the one it reaches. At each end it dims the
 * matching arrow sprite to alpha 0.33, and it sets the arrows back to alpha 1 once there is room
 * to move again. Separately, it switches two collider and sprite pairs on or off and changes the
 * material on nishan between normalMat and xrayMat. Start turns both pairs off and moves to the
 * first entry.
 */
using UnityEngine;

[System.Serializable()]
public class ciljnikChanger : MonoBehaviour {
	
	public SpriteRenderer nextSprite;
	public SpriteRenderer prevSprite;
	
	public int curent_ciljnik;
	public GameObject [] ciljnici;

	public GameObject back_1_collider;
	public GameObject back_1_sprite;
	public GameObject back_2_collider;
	public GameObject back_2_sprite;

	public Material normalMat;
	public Material xrayMat;
	public GameObject nishan;
	
	public virtual void Start () {

		//sharedMaterial
		nishan.GetComponent<Renderer>().sharedMaterial = normalMat;
		DisableBoth();
		NamjestiCiljnike();
	}

	public virtual void EnableFront() {
		back_1_collider.SetActive(true);
		back_1_sprite.SetActive(true);
		// Turning on the first pair also gives nishan the x-ray material; EnableBack gives it the
		// normal one.
		nishan.GetComponent<Renderer>().sharedMaterial = xrayMat;
	}
	public virtual void EnableBack() {
		back_2_collider.SetActive(true);
		back_2_sprite.SetActive(true);
		nishan.GetComponent<Renderer>().sharedMaterial = normalMat;
	}
	
	public virtual void DisableBoth() {
		back_1_collider.SetActive(false);
		back_1_sprite.SetActive(false);
		back_2_collider.SetActive(false);
		back_2_sprite.SetActive(false);
		nishan.GetComponent<Renderer>().sharedMaterial = normalMat;
	}
	
	public virtual void NamjestiCiljnike() {
		// Only entry 0 is turned on here; the other entries keep whatever active state they
		// already had.
		ciljnici[0].SetActive(true);
		curent_ciljnik = 0; //TU SMO
		if(curent_ciljnik == 0) {
			Debug.Log("nema nazad!");
			float newValueAlpha = 0.33f;
			Color hlp = prevSprite.color;
			hlp.a = newValueAlpha;
			prevSprite.color = hlp;
		}
	}
	
	/// <summary>
	/// 0 goes back and any other value goes forward.
	/// </summary>
	public virtual void ChangePosition(int to) {
		//usage: 0 = back, 1 = forward
		if(to==0) GoBack();
		else GoNext();
	}
	
	public virtual void GoBack() {
		// At the first entry nothing moves; only the previous arrow is dimmed.
		if(curent_ciljnik == 0) {
			Debug.Log("nema nazad!");
			float newValueAlpha = 0.33f;
			Color hlp = prevSprite.color;
			hlp.a = newValueAlpha;
			prevSprite.color = hlp;
		} else {
			// A successful step back means a next entry exists, so the next arrow returns to full
			// alpha.
			float newValueAlphaY = 1f;
			Color hlpY = nextSprite.color;
			hlpY.a = newValueAlphaY;
			nextSprite.color = hlpY;
		
			ciljnici[curent_ciljnik].SetActive(false);		
			curent_ciljnik--;
			ciljnici[curent_ciljnik].SetActive(true);
			
			//next
			if(curent_ciljnik == 0) {
				float newValueAlphaX = 0.33f;
				Color hlpX = prevSprite.color;
				hlpX.a = newValueAlphaX;
				prevSprite.color = hlpX;
			} else {
				float newValueAlphaX = 1f;
				Color hlpX = prevSprite.color;
				hlpX.a = newValueAlphaX;
				prevSprite.color = hlpX;
			}
		}
	}
	
	public virtual void GoNext() {
		// At the last entry nothing moves; only the next arrow is dimmed.
		if(curent_ciljnik == (ciljnici.Length-1)) {
			Debug.Log("nema dalje!");
			float newValueAlpha = 0.33f;
			Color hlp = nextSprite.color;
			hlp.a = newValueAlpha;
			nextSprite.color = hlp;
		} else {
			float newValueAlphaY = 1f;
			Color hlpY = prevSprite.color;
			hlpY.a = newValueAlphaY;
			prevSprite.color = hlpY;
		
			ciljnici[curent_ciljnik].SetActive(false);		
			curent_ciljnik++;
			ciljnici[curent_ciljnik].SetActive(true);
			
			//next
			if(curent_ciljnik == (ciljnici.Length-1)) {
				float newValueAlphaX = 0.33f;
				Color hlpX = nextSprite.color;
				hlpX.a = newValueAlphaX;
				nextSprite.color = hlpX;
			} else {
				float newValueAlphaX = 1f;
				Color hlpX = nextSprite.color;
				hlpX.a = newValueAlphaX;
				nextSprite.color = hlpX;
			}
		}
	}
	
	public virtual void EnableSprites() {
	}
	
	public virtual void DisableSprites() {
	}
}
