/*
 * Copies the inspector colour to the GUIText material every frame, so edits show at once.
 */
using UnityEngine;

public class guitextcolor : MonoBehaviour
{
public Color color;
public void Update () {
 guiText.material.color = color;
}
}
