/*
 * Keeps the screen awake and textures each cube's root up to the saved level.
 */
using UnityEngine;

public class scenes : MonoBehaviour
{
public Transform[] cube ;
public Texture[] textures;
public void Start () {
Screen.sleepTimeout = SleepTimeout.NeverSleep;
	// The loop is inclusive: a saved 2 sets cubes 0, 1 and 2.
	for(int i =0; i<= PlayerPrefs.GetInt("killredlevel");i++){
	cube[i].root.renderer.material.mainTexture = textures[i];
	}
}
}
