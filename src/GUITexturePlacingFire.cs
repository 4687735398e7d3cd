/*
 * At wake, reads the screen size, derives button sizes and spacings by dividing it by the
 * inspector factors, and moves the attached GUITexture's pixel inset to a third of the screen with
 * a fixed 200 by 50 size.
 */
using UnityEngine;

public class GUITexturePlacingFire : MonoBehaviour
{
	public float guiRatioy;
	public float guiRatiox;
	public float sWidth;
	public float sHeigth;
	public Vector3 GUIsF;
	public GUISkin SKIN;
	public float xfactor;
	public float yfactor;
	public float xposition;
	public float yposition;
	public float xdistance;
	public float ydistance;
	public float xspace;
	public int xdistancefact;
	public int ydistancefact;
	public float buttonxsize;
	public float buttonysize;
			
	public void Awake () {
	sWidth = Screen.width;
	xposition = sWidth / 3;
	sHeigth = Screen.height;
	// A larger factor gives a smaller size: on a 1920 wide screen with xfactor 8, buttonxsize is
	// 240.
	buttonxsize = sWidth / xfactor;
	buttonysize = sHeigth / yfactor;
	xdistance = sWidth / xdistancefact;
	ydistance = sHeigth / ydistancefact;




		//This can be used to scale your GUI if you order to use different resolutions
		guiRatiox = sWidth/1920;
		guiRatioy = sHeigth/1080;
		GUIsF = new Vector3( guiRatiox,guiRatioy, 1); 
		
		// Rect is a struct, so each block edits a copy and writes it back, and each block reads
		// what the previous one wrote.
		Rect guiTexturePinset = guiTexture.pixelInset;
		// Integer division: a 1000 pixel wide screen gives x 333.
		guiTexturePinset.x = Screen.width/3;
		guiTexture.pixelInset = guiTexturePinset;
		
		Rect guiTexturePinsety = guiTexture.pixelInset;
		guiTexturePinsety.y = Screen.height/3;
		guiTexture.pixelInset = guiTexturePinsety;
		
		Rect guiTexturePinsetwidth = guiTexture.pixelInset;
		guiTexturePinsetwidth.width = 200;
		guiTexture.pixelInset = guiTexturePinsetwidth;
		
		Rect guiTexturePinsetHeight = guiTexture.pixelInset;
		guiTexturePinsetHeight.height = 50;
		guiTexture.pixelInset = guiTexturePinsetHeight;
		


	}
}
