// Stand-in for the iTween path package: a path is the positions of the cubes of an iTweenPath, and a
// point on it is found by its fraction of the path's length.
using System;
using System.Linq;
using UnityEngine;

public class iTween
{
	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}

	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		float length = 0;
		for (int i = 0; i + 1 < path.Length; i++) length += Vector3.Distance(path[i], path[i + 1]);
		float left = Math.Clamp(percent, 0f, 1f) * length;
		for (int i = 0; i + 1 < path.Length; i++)
		{
			float step = Vector3.Distance(path[i], path[i + 1]);
			if (step > 0 && left <= step) return path[i] + (path[i + 1] - path[i]) * (left / step);
			left -= step;
		}
		return path[path.Length - 1];
	}

	// PutOnPath places an object at once, so no tween runs over time for Pause to hold.
	public static void Pause() { }
}

public class iTweenPath : MonoBehaviour
{
	public GameObject[] cubesArr;

	public static Vector3[] GetPath(string requestedName)
	{
		return GameObject.Find(requestedName).GetComponent<iTweenPath>().cubesArr.Select(c => c.transform.position).ToArray();
	}
}
