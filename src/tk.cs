/*
 * Fades the material alpha in at 0.3 per second to 0.95, then out at 0.5 per second, loading scene
 * 1 at 0.01.
 */
using UnityEngine;

public class tk : MonoBehaviour
{
private bool fadingIn = true;

public void Update () {
if(fadingIn){
Color fadeIn = renderer.material.color;
fadeIn.a +=0.3f * Time.deltaTime;
renderer.material.color = fadeIn;}

// From alpha 0, the fade-in takes about 3.2 seconds and the fade-out about 1.9.
if(renderer.material.color.a >= 0.95f){
fadingIn = false;}
if(fadingIn == false){
Color fadeOut = renderer.material.color;
fadeOut.a -=0.5f* Time.deltaTime;
renderer.material.color = fadeOut;
}
if(renderer.material.color.a <= 0.01f && fadingIn == false){
	Application.LoadLevel(1);
}
}
}
