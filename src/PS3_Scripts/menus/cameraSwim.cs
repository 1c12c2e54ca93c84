/*
 * Keeps an object drifting around where it started: Start records its localPosition and launches
 * ChangeCamPositionCoord, which picks a random target near that start and eases toward it.
 * TryAgain then sends the same method name as a message on this GameObject to begin the next leg.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cameraSwim : MonoBehaviour {
		
		 public bool swim = true; 
		 public float speed = 1.0f;
		 public float range = 1.0f;
		 
		 public Vector3 togoPos = Vector3.zero; 
		 public Vector3 togoRot = Vector3.zero; 
		
		 public Vector3 initialPos = Vector3.zero; 
		public Vector3 initialRot = Vector3.zero; 
		 
		 
	public virtual void Start () {
		initialPos = transform.localPosition; 
		StartCoroutine(ChangeCamPositionCoord()); 
		
		}
	
		
	public virtual void Update () {
		}
	

	public virtual IEnumerator ChangeCamPositionCoord(){
		
		var fromPos = transform.localPosition; 
		
		GetNewCoords(); 
		
		float newpos; //hehe, cmon. get it? lol 
		newpos = 0.0f;
		
		while(newpos < 1){
			
			// With speed 1 a leg takes about one second; SmoothStep slows the start and the end of
			// the move.
			newpos+=speed*Time.deltaTime;
			
			transform.localPosition = Vector3.Lerp(fromPos, togoPos, Mathf.SmoothStep(0, 1, newpos)); 
			
			yield return null;
			}
		
		TryAgain();
		}
	
	public virtual void TryAgain(){
	
		gameObject.SendMessage("ChangeCamPositionCoord"); 
	
}
		
	
	public virtual void GetNewCoords(){      
		
		// Each axis is offset from initialPos, not from the current position, by a value in
		// [-range, range]; with range 1 and initialPos at the origin, targets stay inside a 2-unit
		// cube.
		togoPos = new Vector3(initialPos.x+Random.Range(-range, range),initialPos.y+Random.Range(-range, range),initialPos.z+Random.Range(-range, range));  
		
	}
	
}
