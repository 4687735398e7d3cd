/*
 * While the static turnOn is true, a click plays the sound and destroys the object 0.1 seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class click : MonoBehaviour
{
public static bool turnOn = true;
public void Start() {
	turnOn = true;
}

public IEnumerator OnMouseDown() {
	if (turnOn) {
		audio.Play();
		yield return new WaitForSeconds (0.1f);
		Destroy(gameObject);   
	}
}
}
