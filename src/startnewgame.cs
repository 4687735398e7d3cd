/*
 * Swaps the GUITexture on FingerOver and FingerExit, and on Escape stores 0 under Status Start.
 */
using UnityEngine;

public class startnewgame : MonoBehaviour
{
public Texture2D textura;
public Texture2D texturaover;

public void FingerOver() {
guiTexture.texture=texturaover;
}

public void FingerExit() {
guiTexture.texture=textura;
}

public void OnMouseDown() {
}

public void Update () {
if (Input.GetKeyUp(KeyCode.Escape)) {	
PlayerPrefs.SetInt("Status Start",0);
}
}
}
