using System.Collections;
using UnityEngine;

/// <summary>
/// The main camera's score: chack adds one to destroyed for each piece that bursts.
/// </summary>
public class clickdetecting : MonoBehaviour
{
public static int destroyed;
public int score;
public void Start () {
	destroyed = 0;
}

/// <summary>
/// Waits a frame, so the pieces destroyed in this frame are gone, then counts one a piece.
/// </summary>
public IEnumerator scoresCalculation () {
	yield return null;
	score = destroyed;
}
}
