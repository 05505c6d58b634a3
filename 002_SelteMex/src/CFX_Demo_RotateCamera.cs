/*
 * Orbits this object around rotationCenter's world-up axis at speed degrees per second while the
 * static rotating flag is true.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {
	
	public static bool rotating = true;
	public Transform rotationCenter;
	public float speed = 30f;

	void Update () {
		if(rotating){
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}
