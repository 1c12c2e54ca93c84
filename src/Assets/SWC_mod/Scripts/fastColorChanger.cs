using UnityEngine;

[System.Serializable]
public class fastColorChanger : MonoBehaviour {
//this script is used just to develop and test procedural materials 
	
	public float bojaTweak = 0.5f;
	public Transform rotateObject;
	
	public virtual void  Start (){
	}
	
	/// <summary>
	/// rotateObject must be set. Each GUI event writes the slider's value into its y angle.
	/// </summary>
	public virtual void  OnGUI (){
		
		bojaTweak = GUI.HorizontalSlider(new Rect(25,25, 300, 30), bojaTweak, 0, 1.0f);
		float oy = GUI.HorizontalSlider(new Rect(25,Screen.height-55, 300, 30), rotateObject.localEulerAngles.y, -180, 180);
		Vector3 angles = rotateObject.localEulerAngles;
		angles.y = oy;
		rotateObject.localEulerAngles = angles;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		// Needs a Renderer on this object. Only a ProceduralMaterial gets "boja" set and its
		// textures rebuilt, and that happens every frame.
		ProceduralMaterial material = GetComponent<Renderer>().sharedMaterial as ProceduralMaterial;
	
		if(material) {
			material.SetProceduralFloat("boja", bojaTweak);
			material.RebuildTextures();
		}
		
	}
}
