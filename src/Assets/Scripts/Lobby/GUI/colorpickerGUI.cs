/*
 * Lets the player pick two suit colors from a color wheel drawn twice at the right edge of the
 * screen. Start loads a wheel texture sized to the screen height and then deactivates the object,
 * so OnGUI runs only after something reactivates it. While a wheel is held, ColorCircle samples
 * the pixel under the cursor. After the first pick, OnGUI pushes both colors to the suit materials
 * and stores their string and hex forms. Callers can also set the colors directly or from hex
 * strings.
 */
using UnityEngine;

[System.Serializable]
public class colorpickerGUI : MonoBehaviour {

	public Texture2D colorPicker;
	private Vector2 imageSize = new Vector2(256,256);		//< Size of the image (to make the code easier to read)
	
	public GUISkin	skins;
	
	public Vector2 circlePositions = new Vector2(21, 42);
	
	// A
	public GameObject suit_A;
	public Color color_A;
	public string cString_A;
	public string cHex_A;
	
	// B
	public GameObject suit_B;
	public Color color_B;
	public string cString_B;
	public string cHex_B;
	
	public hex_convert hexxen = new hex_convert();
	
	public bool update_colors;
	
	public void Start() {
		// check screen size and apply appropriate resource here
		SetForScreenSize();
	}
	
	public void SetForScreenSize() {
		int scrnY = Screen.height;
		
		int wheelSize = 64;
		// Exact heights use presets and other heights fall to ranges: 900 is not a preset and gets
		// 256, while 1200 gets 512. The size picks the texture colorWheels/color_wheel_ followed
		// by that number.
		switch (scrnY) {
		// 240x432 device, no wheel - is unplayable
		case 320:
			wheelSize = 128;
			break;		
		case 480:
			wheelSize = 128; // HTC wildfire S,...
			break;
		
		case 540:
			wheelSize = 200;// HTC HD2
			break;
		
		case 600:
			wheelSize = 200; // P3650/SGS Tab 7, CP Bird N7100
			break;
		
		case 720:
			wheelSize = 256; // SGS 2 ...
			break;
		
		case 768:
			wheelSize = 256;		// SGS3, BQ Aquaris 5"
			break;
		
		case 800:
			wheelSize = 256;	// Playbook, G Pad 7, ...
			break;
		
		case 1080:
			wheelSize = 400; // Tesco Nexus Fullhd
			break;

		default:
			Debug.Log("No preset value found, set approximate value than");
			if (scrnY <= 256) {
				wheelSize = 64;
			}
			else if (scrnY <= 512) {
				wheelSize = 128;
			}
			else if (scrnY <= 900) {
				wheelSize = 256;
			}
			else if (scrnY <= 1024) {
				wheelSize = 400;
			}
			else {
				wheelSize = 512;
			}
			break;
		}
		
		colorPicker = Resources.Load<Texture2D>("colorWheels/color_wheel_"+wheelSize);
		imageSize = new Vector2(wheelSize, wheelSize);
		
		// deactivate because it has no function, yet....
		gameObject.SetActive(false);
	}
	
	public void OnGUI()
	{
		GUI.skin = skins;
		
		color_A = ColorCircle(new Vector2(Screen.width - imageSize.x - circlePositions.x, circlePositions.y), color_A);
		// The second wheel sits one image height plus 21 px below the first.
		color_B = ColorCircle(new Vector2(Screen.width - imageSize.x - circlePositions.x, imageSize.y + circlePositions.y + 21), color_B);
				
		// A pick sets update_colors and nothing in this class clears it, so after that every GUI
		// event rewrites both materials.
		if (update_colors) {
			UpdateSuitColors();
		}
	}
	
	public void UpdateSuitColors(string CA, string CB) {
		Color colorA = hexxen.HexToRGB(CA);
		Color colorB = hexxen.HexToRGB(CB);
		
		UpdateSuitColors(colorA, colorB);
	}
	
	public void UpdateSuitColors(Color CA, Color CB){
		color_A = CA;
		color_B = CB;
		
		UpdateSuitColors();
	}
	
	public void UpdateSuitColors() {
		// Setting the color on sharedMaterial changes every renderer that shares that material.
		suit_A.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", color_A);		
		suit_B.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", color_B);
		
		cString_A = color_A.ToString();
		cHex_A = hexxen.RGBToHex(color_A);

		cString_B = color_B.ToString();
		cHex_B = hexxen.RGBToHex(color_B);
	}
	
	public Color ColorCircle(Vector2 pos, Color col) {
		Vector2 picturePositionLeftUpperCorner = pos;
		// RepeatButton returns true on each GUI event while held, so the color follows a drag.
		if (GUI.RepeatButton(new Rect(picturePositionLeftUpperCorner.x, picturePositionLeftUpperCorner.y, imageSize.x, imageSize.y), colorPicker, "Label"))           //< use a image in the GUI 
		{	
			update_colors = true;
			
			Vector2 cursorPositionInScreenSpace = Event.current.mousePosition;          
			
			//Cursorposition on the image 
			int cursorPositionOnImageWidth = (int) (cursorPositionInScreenSpace.x - picturePositionLeftUpperCorner.x);
			int cursorPositionOnImageHeight = (int) ( cursorPositionInScreenSpace.y - picturePositionLeftUpperCorner.y);
			
			// GUI coordinates grow downward while texture rows grow upward, so y is flipped: a
			// press 50 px below the wheel's top reads row height minus 50.
			col = colorPicker.GetPixel( cursorPositionOnImageWidth, colorPicker.height- cursorPositionOnImageHeight );
			GUI.color = col;
			GUI.Box(new Rect(cursorPositionInScreenSpace.x - 21f, cursorPositionInScreenSpace.y - 21f, 42f, 42f), "{C}");
			// Restoring white keeps later GUI drawing untinted.
			GUI.color = Color.white;
		}
		
		return col;
	}
}
