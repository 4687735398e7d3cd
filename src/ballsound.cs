/*
 * Plays the collision clip at lower volumes on successive hits; setting the static volumeUp
 * restarts at full volume.
 */
using UnityEngine;

public class ballsound : MonoBehaviour
{
public AudioClip collisionSound;
private byte play;
public static bool volumeUp;
public void Start(){
volumeUp = false;
}
public void OnCollisionEnter(){
if(volumeUp){
play = 0;
}

audio.clip = collisionSound;
// play 0 gives 0.7, 1 gives 0.4, 2 gives 0.2; any other value becomes 5 and keeps the last volume.
if(play == 1){
audio.volume = 0.4f;
}
else if(play == 2){
audio.volume = 0.2f;
}
else if(play == 0){
audio.volume = 0.7f;
}
else{
play = 5;
}

// Counts up only while the clip is silent, so it stops at 3.
if(audio.isPlaying == false && play <= 2){
play +=1;
}
audio.Play();
}
}
