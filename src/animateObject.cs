/*
 * Drives the animations of the children named cat1, cat2 and cat3 from three flags. With no flag
 * set, a drop of a unit plays run; otherwise idle clips are queued at random. The pause, win and
 * lost flags instead queue repeating sequences through resetAnimation. On win or lost, a looping
 * sound also starts once on a coloured clone child. A rare coroutine blinks the stickman child's
 * texture.
 */
using System.Collections;
using UnityEngine;

public class animateObject : MonoBehaviour
{
public Texture openEyes;
public Texture closedEyes;
private Vector3 savePosition;
private Vector3 savePositionRandomAnimation;
private float savedTime;
private float startTime;
public bool pauseAnimation;
public bool winAnimation;
public bool lostAnimation;
private int resetAnimation;
public AudioClip lostSound;
public AudioClip winSound;
private bool soundPlayed;

public void Awake() {
startTime = Time.time;
savedTime = Time.time;
	savePosition = transform.position;	
}

/// <summary>
/// Shows closedEyes for 0.1 seconds on each stickman child in turn, then restores openEyes.
/// </summary>
public IEnumerator changeTexture()
{
	Component[] transforms = GetComponentsInChildren(typeof(Transform));

	foreach (Transform t in transforms) {
	
	if(t.name == "stickman"){
	
	t.renderer.material.mainTexture = closedEyes;
	yield return new WaitForSeconds (0.1f);
	t.renderer.material.mainTexture = openEyes;
	}	
	
	}
}


public void Update () {
	int resetState = resetAnimation;
	if (pauseAnimation == false && winAnimation == false && lostAnimation==false){
	
	// Needs the object at least one unit below the saved height, e.g. saved y 5 and current y 3.9,
	// plus a second since Awake or a refreshed savedTime.
	if(savePosition.y - 1 >= transform.position.y && (Time.time - startTime >= 1 || savedTime > startTime)){
	Component[] transforms = GetComponentsInChildren(typeof(Transform));
	foreach (Transform t in transforms) {
	
	if(t.name == "cat1" || t.name == "cat2" || t.name == "cat3"){
	
	if(savedTime + 1 < Time.time || (savedTime - startTime >= 1 || savedTime > startTime)){	//Decrease lag
	savedTime = Time.time;	
	// Saving the cat's position means the next run needs another drop of a unit below it.
	savePosition = t.position;
	// The check keeps run from being restarted every frame while it plays.
	if(!t.animation.IsPlaying("run")){
	t.animation.Play("run",PlayMode.StopAll);	//Play
	}
	}
	
	}
	
	}
	}
	else{
	
	// Idle clips come only when the height is unchanged since last frame. The chance is about 1.5
	// per second: at 60 fps, deltaTime 0.0167 gives 0.025 per frame.
	if(savePositionRandomAnimation.y == transform.position.y && Random.value < 1.5f * Time.deltaTime){
	Component[] transforms = GetComponentsInChildren(typeof(Transform));
	foreach (Transform t in transforms) {
	
	
	if(t.name == "cat1" || t.name == "cat2" || t.name == "cat3"){
	// A running cat crossfades to curiosity over 0.2 seconds instead of queuing.
	if(t.animation.IsPlaying("run")){
	t.animation.CrossFade("curiosity",.2f);	//Play
	}
	else{
	// Each test draws a fresh Random.value, so later clips are less likely than the steps suggest.
	// The first has 0.08, the second 0.92 times 0.16, about 0.147.
	if(Random.value < 0.08f){
	t.animation.PlayQueued("sitting_and_looking_around");
	}
	else if(Random.value <0.16f){
	t.animation.PlayQueued("Head_following");	
	}
	else if(Random.value <0.24f){
	t.animation.PlayQueued("curiosity");	
	}
	else if(Random.value <0.32f){
	t.animation.PlayQueued("begging_for_food");	
	}
	else if(Random.value <0.4f){
	t.animation.PlayQueued("eating_drinking");	
	}
	else if(Random.value <0.48f){
	t.animation.PlayQueued("pulling_rope");	
	}
	else if(Random.value <0.56f){
	t.animation.PlayQueued("nervous");	
	}
	else if(Random.value <0.64f){
	t.animation.PlayQueued("scratching ground");	
	}
	else if(Random.value <0.72f){
	t.animation.PlayQueued("catious");	
	}
	else if(Random.value <0.8f){
	t.animation.PlayQueued("sniffing_ground");	
	}
	else if(Random.value <0.88f){
	t.animation.PlayQueued("digging_scratching");	
	}
	else if(Random.value <1){
	t.animation.PlayQueued("sitting_calm");	
	}
	}
	}
	

	}
	}
	
	
	// Stored after the check, so the next frame compares with this frame's height.
	savePositionRandomAnimation = transform.position;
	
	// About a 0.2 percent chance per frame to blink.
	if(Random.value < 0.002f){
	StartCoroutine(changeTexture());
	}
	}
	
	//pauseAnimation
	}
	else if(pauseAnimation == true){
	Component[] transforms = GetComponentsInChildren(typeof(Transform));
	foreach (Transform t in transforms) {
	
	if(t.name == "cat1" || t.name == "cat2" || t.name == "cat3"){
	
	
	// resetAnimation: 0 queues the sequence, 2 means it is queued, and 1 means the middle clip was
	// seen. The sequence is queued again when the last clip plays in state 1. Each cat reads the
	// state as the frame began, so all of them queue.
	if((t.animation.IsPlaying("curiosity") && resetState == 1) || resetState == 0){
	
	resetAnimation = 2;
	t.animation.PlayQueued("begging_for_food");
	t.animation.PlayQueued("eating_drinking");
	t.animation.PlayQueued("curiosity");
	}
	if(t.animation.IsPlaying("eating_drinking")){
	resetAnimation = 1;
	}
	
	}
	}
	
	//winAnimation
	}
	else if(winAnimation==true){
	Component[] transforms = GetComponentsInChildren(typeof(Transform));
	foreach (Transform t in transforms) {
	
	//SoundMethod
	
	if(!soundPlayed){
	// Setting soundPlayed on the first matching clone starts only one sound. The reset to 0 makes
	// the next frame queue the sequence afresh.
	if(t.name == "red(Clone)" || t.name == "blue(Clone)" || t.name == "yellow(Clone)" || t.name == "green(Clone)"){
	StartCoroutine(playSound(winSound, t));
	soundPlayed=true;
	resetAnimation=0;
	}
	}
	
	if(t.name == "cat1" || t.name == "cat2" || t.name == "cat3"){
	
	
	// The win sequence repeats once licking plays after jump_low has set state 1.
	if((t.animation.IsPlaying("licking") && resetState == 1) || resetState == 0){
	
	resetAnimation = 2;
	t.animation.PlayQueued("jump_low");
	t.animation.PlayQueued("standing_on_two_legs");
	t.animation.PlayQueued("nervous");
	t.animation.PlayQueued("licking");
	}
	if(t.animation.IsPlaying("jump_low")){
	resetAnimation = 1;
	}
	
	}
	}
	//lostAnimation
	}
	else if(lostAnimation==true){
	Component[] transforms = GetComponentsInChildren(typeof(Transform));
	foreach (Transform t in transforms)  {
	
	//SoundMethod
	
	if(!soundPlayed){
	if(t.name == "red(Clone)" || t.name == "blue(Clone)" || t.name == "yellow(Clone)" || t.name == "green(Clone)"){
	StartCoroutine(playSound(lostSound, t));
	soundPlayed=true;
	resetAnimation=0;
	}
	}
	//Cattimation
	if(t.name == "cat1" || t.name == "cat2" || t.name == "cat3"){
	
	
	// The lost sequence repeats once agressive plays after begging_for_food has set state 1.
	if((t.animation.IsPlaying("agressive") && resetState == 1) || resetState == 0){
	
	resetAnimation = 2;
	t.animation.PlayQueued("begging_for_food");
	t.animation.PlayQueued("agressive");
	}
	if(t.animation.IsPlaying("begging_for_food")){
	resetAnimation = 1;
	}
	
	}
	}
	}
}

public IEnumerator playSound(AudioClip mySound, Transform t){
// Waits a random 0 to 1 second before enabling the clone's AudioSource and looping the clip.
yield return new WaitForSeconds (Random.value);
t.audio.enabled = true;
t.audio.clip = mySound;
t.audio.loop = true;
t.audio.Play();
}
}
