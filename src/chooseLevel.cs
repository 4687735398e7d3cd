/*
 * A click loads the scene named after this object unless its texture is the lock.
 */
using UnityEngine;

public class chooseLevel : MonoBehaviour
{
public Texture @lock;
public int loadlevel;

public void OnMouseDown(){
	if(renderer.material.mainTexture !=@lock){
	Application.LoadLevel(name);
	}
}
private bool zoom;
public void Update(){
}
}
