/*
 * Draws a next-level button in a 1920 by 1080 layout scaled to the screen; Escape returns to scene
 * 16.
 */
using UnityEngine;

public class nextlevel : MonoBehaviour {
	//NextLevelButton
	public GUISkin guiSkin;
	public Texture2D nextLevelTexture;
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

		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 ((Screen.width / standardResolutionX), (Screen.height / standardResolutionY), 1));

    	if (GUI.Button (new Rect (720,790,440,100), nextLevelTexture , guiSkin.button)){
			// Uses build order: from index 5 this loads 6.
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
	
}
