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
			// A fixed 0.1 per frame, so the walk speed depends on frame rate.
			_transform.Translate(0,0,0.1f);
		}
		else{
			animator.SetFloat("speed",0f);
		}
		
	}
}
