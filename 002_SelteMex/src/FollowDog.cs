using UnityEngine;

/// <summary>
/// Walks toward the dog until it is within 15 units, then stands still.
/// </summary>
public class FollowDog : MonoBehaviour {

	Animator animator;
	public Transform dog;
	Transform _transform;

	void  Start (){
		animator = GetComponent<Animator>();
		_transform = GetComponent<Transform>();
	}

	void  Update (){
		if(Vector3.Distance(_transform.position, dog.position) > 15){
			animator.SetFloat("speed",0.3f);
			_transform.LookAt(dog.position);
			// 5 units a second, scaled by deltaTime, so the walk speed does not depend on frame rate.
			_transform.Translate(0,0,5* Time.deltaTime);
		}
		else{
			animator.SetFloat("speed",0f);
		}
		
	}
}
