using System.Collections;
using UnityEngine;

/// <summary>
/// Ends the level when DogScript starts its LevelComplete coroutine by name.
/// </summary>
public class GameManager : MonoBehaviour {

	IEnumerator LevelComplete(){
		GameObject.Find("UIController").GetComponent<UIController>().LevelComplete();
		yield break;
	}
}
