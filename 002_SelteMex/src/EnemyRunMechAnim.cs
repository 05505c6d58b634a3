/*
 * Mecanim version of the runner, enabled by DogScript when the chase begins, which is also when
 * its Start runs. It only turns toward the current waypoint and drives the Animator; it never
 * translates the transform itself. Waypoint, escape and catch handling match EnemyRun, with the
 * fall played through the Fall bool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyRunMechAnim : MonoBehaviour {
	
	public GameObject cam;
	public bool caught;
	public bool fell;
	public bool startedRunning;
	public bool escaped;
	public Transform[] waypoints;
	public int previousTargetNumber;
	public int curretTargetNumber;
	
	Transform _transform;
	
	public Transform dog;
	public bool dogSpotted;
	Animator animator;
	void  Start (){
		animator = GetComponent<Animator>();
		caught = false;
		fell = false;
		startedRunning = false;
		previousTargetNumber = 0;
		curretTargetNumber = 0;
		
		_transform = transform;
		dogSpotted = false;
	}

	void  Update (){
		EscapeRun();
	}

	void  RandomRun (){
		if(!startedRunning){
			// startedRunning makes this happen only on the first call.
			animator.SetFloat("Speed", 5.0f);			
			startedRunning = true;
		}
		
		if(!caught){
			if(!escaped){
				_transform.LookAt(waypoints[curretTargetNumber]);
			}
			
		}
		else{
			GetComponent<AudioSource>().enabled  =true ;
			animator.SetBool("Fall",true);
			
		}
	}

	void  EscapeRun (){
		if(!startedRunning){
			// Speed 5 is sent once, on the first frame; the Animator keeps the value after that.
			animator.SetFloat("Speed", 5.0f);
			startedRunning = true;
		}
		
		if(!caught){
			if(!escaped){
				_transform.LookAt(waypoints[curretTargetNumber]);
			}
			
		}
		else{
			// fell makes the kinematic switch, the sound and the Fall trigger happen once.
			if(!fell){
				rigidbody.isKinematic = true;
				if(GetComponent<AudioSource>()){
					audio.Play();
				}
				animator.SetBool("Fall",true);
				fell = true;
			}			
			// Starts another coroutine every frame while caught; each one enables the same cam.
			if(Application.loadedLevel == 2 || Application.loadedLevel == 5){
				StartCoroutine("ThiefCaughtCam");
			}
		}
	}

	IEnumerator ThiefCaughtCam(){
		yield return new WaitForSeconds(2.0f);
		cam.SetActive(true);
	}
	
	void OnTriggerEnter (Collider col){
		if(col.gameObject.CompareTag("Waypoint")){
			// Wraps the index: with 3 waypoints the target goes 0, 1, 2, then 0.
			if(curretTargetNumber < waypoints.Length-1){
				
				curretTargetNumber+= 1;
			}
			else{
				curretTargetNumber = 0;
			}
						
		}
		if(col.gameObject.CompareTag("LastWaypoint")){			
			// Counts only once, then steps past the index with no wrap check.
			col.gameObject.GetComponent<Collider>().enabled = false;
			curretTargetNumber += 1;
		}

		if(col.gameObject.CompareTag("EscapePoint")){			
			col.gameObject.GetComponent<Collider>().enabled = false;
			escaped = true;
		}
	}
}
