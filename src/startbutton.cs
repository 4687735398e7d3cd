/*
 * A click on this object loads scene 16.
 */
using UnityEngine;

public class startbutton : MonoBehaviour
{
public void Update (){

}

public void OnMouseDown(){
Application.LoadLevel(16);
}
}
