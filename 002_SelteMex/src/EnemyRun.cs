/*
 * Chases a runner through waypoints in order with legacy Animation clips. Each frame it turns
 * toward the current waypoint and moves forward. Tagged triggers advance or wrap the target, and
 * an EscapePoint stops it. Once caught is set, it plays a one-shot fall with sound and, in scenes
 * 2 and 5, enables cam two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyRun : MonoBehaviour {
	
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
	void  Start (){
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

	/// <summary>
	/// Same chase at 20 units a second with running_inPlace; when caught it restarts fall_flat on
	/// every call instead of once.
	/// </summary>
	void  RandomRun (){
		if(!startedRunning){
			
			animation.clip =  animation["running_inPlace"].clip;
			animation.Play();
			startedRunning = true;
		}
		
		if(!caught){
			if(!escaped){
				_transform.LookAt(waypoints[curretTargetNumber]);
				_transform.Translate(0,0,20* Time.deltaTime);
				
			}
			
		}
		else{
			GetComponent<AudioSource>().enabled  =true ;
            animation.clip = animation["fall_flat"].clip;
            animation.Play();
		}
	}

	void  EscapeRun (){
		if(!startedRunning){
			
			animation.clip =  animation["run"].clip;
			animation.Play();
			startedRunning = true;
		}
		
		if(!caught){
			if(!escaped){
				_transform.LookAt(waypoints[curretTargetNumber]);
				// Moves 8 units a second along the facing that LookAt just set, independent of
				// frame rate.
				_transform.Translate(0,0,8* Time.deltaTime);
				
			}
			
		}
		else{
			// fell limits the fall to one time: kinematic body, sound, and WrapMode.Once so the
			// fall clip does not loop.
			if(!fell){
				rigidbody.isKinematic = true;
				if(GetComponent<AudioSource>()){
					audio.Play();
				}
	            animation.clip = animation["fall"].clip;
				animation.wrapMode = WrapMode.Once;
	            animation.Play();
				fell = true;
			}
			
			// Runs every frame while caught and starts another coroutine each time; each one
			// enables the same cam, which has the same result as doing it once.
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
			// Wraps the index: with 4 waypoints the target goes 0, 1, 2, 3, then back to 0.
			if(curretTargetNumber < waypoints.Length-1){
				
				curretTargetNumber+= 1;
			}
			else{
				curretTargetNumber = 0;
			}
						
		}
		if(col.gameObject.CompareTag("LastWaypoint")){			
			// The collider is disabled so the trigger counts only once; the index steps past it
			// with no wrap check, so a waypoint must exist at the new index.
			col.gameObject.GetComponent<Collider>().enabled = false;
			curretTargetNumber += 1;
		}

		if(col.gameObject.CompareTag("EscapePoint")){			
			col.gameObject.GetComponent<Collider>().enabled = false;
			escaped = true;
		}
	}
}
