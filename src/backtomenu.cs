/*
 * Returns to scene 16 on Escape or on a textured button laid out in 1920 by 1080 units.
 */
using UnityEngine;

public class backtomenu : MonoBehaviour {
	//BacktoMenu
	public GUISkin guiSkin;
	public Texture2D backtomenuTexture;
	/*The width and height of the original image*/
	public float standardResolutionX=1920;
	public float standardResolutionY=1080;
	public void Awake () {	

	}
	public void Update () {
 		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.LoadLevel(16);
		}
 	}

	public void OnGUI ()	{

		// Scaling by screen over reference size maps the fixed Rect to any screen: at 960 by 540,
		// the button at 280,60 draws at 140,30.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 ((Screen.width / standardResolutionX), (Screen.height / standardResolutionY), 1));


    	if (GUI.Button (new Rect (280,60,460,100), backtomenuTexture , guiSkin.button)){
			Application.LoadLevel(16);

		}
	}
	
}
