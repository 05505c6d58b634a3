/*
 * Makes an animal flee along an iTweenPath when the player comes near. Each frame within ScareDist
 * it moves a 0–1 path percentage forward or back by speed, places itself there with
 * iTween.PutOnPath, and faces a point 0.05 further in its direction of travel. Out of range it
 * idles and mutes the scare audio. The direction flips when the player approaches from in front,
 * and stopTweenState can freeze the movement.
 */
using UnityEngine;

public class VicinityCheck : MonoBehaviour {
    public GameObject player;
	public GameObject pathGameObj ;	
	public float percentage  ;
	public float speed  ;
	public AnimationClip IdleAnimation;
	public AnimationClip RunningAnimation;
	private iTweenPath path;
	private bool istween=false;
	private bool isStopTween=false;
	private float dist ;
	public float ScareDist  = 30f; 
	private AudioSource audioScareComponent;
	private bool orientChange=false;
	


	// Use this for Initialization
	void Start () {
		path=pathGameObj.GetComponentInChildren<iTweenPath> ();
		audioScareComponent = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
		dist = Vector3.Distance (player.transform.position, transform.position);
		
		Vector3 vectorLV = transform.position - player.transform.position;
		// vectorLV points from the player to this animal, and it lines up with -forward when the
		// animal faces the player; an angle under 100 degrees means the player is roughly ahead.
		float angle=Vector3.Angle(-transform.forward, vectorLV);
		
		// istween is false only while the animal is idle, so the direction toggles once per
		// approach, not on every frame of a run.
		if(istween==false && Mathf.Abs(angle)<100 && dist<=ScareDist ){
			Debug.Log("target is in front of me");
			print("Orientation "+orientChange);
			orientChange = !orientChange ;
		}
		
		if(orientChange==false){
			moveAnimalForward();
		}
		else if(orientChange==true){
			moveAnimalReverse();
		}
	}

	void moveAnimalForward(){
		if(isStopTween==false){
			if(dist <=ScareDist){
				print("Forward");
				if(transform.animation.IsPlaying(IdleAnimation.name)){
					transform.animation.Stop(IdleAnimation.name);
				}
					
				if(!transform.animation.isPlaying){
					transform.animation.Play(RunningAnimation.name);
				}
				audioScareComponent.enabled = true ;
				// Range is wider while running: 30 to start, 50 while fleeing, 30 again after
				// stopping. A player 40 units away keeps a running animal running but does not
				// start an idle one.
				ScareDist=50f;
				istween=true;
				// Steps per frame, not scaled by deltaTime: with speed 0.002, a full lap takes 500
				// frames.
				percentage=percentage+speed;
				iTween.PutOnPath(gameObject,iTweenPath.GetPath(path.name),percentage);		
				transform.LookAt(iTween.PointOnPath(iTweenPath.GetPath(path.name),percentage+0.05f));
				
				
				if(percentage >=1.0f){
					percentage=0.0f;
				}
					
			}
			else {
				if(istween == true){
					iTween.Pause();
					if(transform.animation.IsPlaying(RunningAnimation.name)){
						transform.animation.Stop(RunningAnimation.name);
						transform.animation.Play(IdleAnimation.name);
					}
					ScareDist=30f;
					audioScareComponent.enabled = false ;
					istween= false;
				}
			}
			
			
		}
	}

	void moveAnimalReverse(){
		
		
		if(isStopTween==false){
			if(dist <=ScareDist){
				print("backwards");
				if(transform.animation.IsPlaying(IdleAnimation.name)){
					transform.animation.Stop(IdleAnimation.name);
				}
					
				if(!transform.animation.isPlaying){
					transform.animation.Play(RunningAnimation.name);
				}
				
				// Wraps before stepping: at 0 the animal jumps to 1 and continues back from the
				// path's end.
				if(percentage<=0.0f){
					percentage=1.0f;
				}
				audioScareComponent.enabled = true ;
				
				ScareDist=50f;
				istween=true;
				percentage=percentage-speed;
				iTween.PutOnPath(gameObject,iTweenPath.GetPath(path.name),percentage);		
				transform.LookAt(iTween.PointOnPath(iTweenPath.GetPath(path.name),percentage-0.05f));
				
					
			}
			else {
				if(istween == true){
					iTween.Pause();
					if(transform.animation.IsPlaying(RunningAnimation.name)){
						transform.animation.Stop(RunningAnimation.name);
						transform.animation.Play(IdleAnimation.name);
					}
					ScareDist=30f;
					
					audioScareComponent.enabled = false ;
					istween= false;
				}
			
			}
		}
	}
	
	/// <summary>
	/// When true, both move methods do nothing, but the direction toggle in Update still runs.
	/// </summary>
	void stopTweenState(bool tweenState){
		isStopTween = tweenState;
	}

}
