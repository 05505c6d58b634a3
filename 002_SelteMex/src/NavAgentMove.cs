/*
 * Walks a NavMeshAgent from cube to cube of an iTweenPath's cubesArr in a loop, but only while
 * Player is within ScareDistance (70 units). Otherwise the agent stops and the idle clip plays.
 */
using UnityEngine;

public class NavAgentMove : MonoBehaviour {
	
	private NavMeshAgent agent ;
	public GameObject FollowObject;
	public bool CanMove=false;
	private Animator anim;
	public GameObject Player;
	private float ScareDistance=70f;
	public AnimationClip IdleAnimation;
	public AnimationClip RunningAnimation;
	public GameObject MoveOnPath;
	int indexForList;
	
	private GameObject[] localList;

	void  Start (){
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		
		localList= MoveOnPath.GetComponent<iTweenPath>().cubesArr;
		
		// Queued so FollowObject becomes cubesArr[0] at 0.2 seconds, then cubesArr[1] at 0.5
		// seconds, because SetFollowObject increments indexForList from 0 first.
		Invoke("SetFollowObject", 0.5f);
		Invoke("SetFollowObjectInit", 0.2f);
	}


	void  ChkLionDistance (){
		if(Vector3.Distance(Player.transform.position,transform.position)<=ScareDistance){
			CanMove=true;
		}		
		else{
			CanMove=false;
		}		
	}

	void SetFollowObjectInit(){
		FollowObject= MoveOnPath.GetComponent<iTweenPath>().cubesArr[0];
	}


	void  Update (){
		
		ChkLionDistance();		
		if(CanMove==false){
			agent.Stop();
			transform.animation.Play(IdleAnimation.name);
		}
		else{
			// FollowObject is null until the 0.2 second Invoke, hence the checks.
			if(FollowObject)
				agent.SetDestination(FollowObject.transform.position);
			// A cube counts as reached when the agent has stopped and is within stoppingDistance
			// of it.
			if(FollowObject && agent.velocity.magnitude <= 0f && Vector3.Distance(FollowObject.transform.position,gameObject.transform.position)<=agent.stoppingDistance){
				SetFollowObject();
				print("play idle");
				transform.animation.Play(IdleAnimation.name);
			}
			else{
				print("play running");
				transform.animation.Play(RunningAnimation.name);
			}
		}
	}

	void SetFollowObject(){		
		// With 3 cubes the index cycles 1, 2, 0, 1.
		indexForList += 1;
		
		if(indexForList >= MoveOnPath.GetComponent<iTweenPath>().cubesArr.Length){			
			indexForList = 0;
		}
		FollowObject= MoveOnPath.GetComponent<iTweenPath>().cubesArr[indexForList].gameObject ;
	}
	
}
