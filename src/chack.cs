/*
 * At start, flattens this object and every child of Container onto z 0. For each same-tag child
 * close enough, it enables that child's chack, spawns a white particle and destroys this object,
 * so matches spread along chains of neighbours.
 */
using UnityEngine;

public class chack : MonoBehaviour
{
public GameObject particle;
private bool count;
public chack(){
count = true;
}
public void Start () {
	GameObject container = GameObject.Find("Container");
rigidbody.position = new Vector3(rigidbody.position.x, rigidbody.position.y, 0);
Vector3 myPosition = transform.position;
foreach(Transform obj in container.transform){
Vector3 objPosition = obj.position;
objPosition.z = 0;
obj.position = objPosition;
myPosition.z = 0;
float dist = (obj.position - myPosition).sqrMagnitude;
               
             
   
// The squared distance bound 0.8 means a distance under about 0.89; the 0.0001 floor skips this
// object itself.
if(dist > 0.0001f && dist < 0.8f && gameObject.tag == obj.gameObject.tag){
	obj.gameObject.GetComponent<chack>().enabled = true;
	// The colour array is edited, then assigned back so the particle uses it.
	Color[] colors = particle.GetComponent<ParticleAnimator>().colorAnimation;
	colors[0] = Color.white;
		colors[1] = Color.white;
		colors[2] = Color.white;
		colors[3] = Color.white;
		colors[4] = Color.white;
	particle.GetComponent<ParticleAnimator>().colorAnimation = colors;
	Instantiate (particle, transform.position, transform.rotation);
	// count lets the destroyed counter and scoring run once, even when several neighbours match.
	// Scoring is skipped while time is paused.
	if(count){
	clickdetecting.destroyed++;
	if(Time.timeScale != 0){
    Camera.main.GetComponent<clickdetecting>().StartCoroutine(Camera.main.GetComponent<clickdetecting>().scoresCalculation());
    }
    count = false;
    }
	// Destroy is deferred, so the loop still visits the remaining children.
	Destroy(gameObject);
}
}
}
}
