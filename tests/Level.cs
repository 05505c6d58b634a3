using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a level's objects as its scene would, on the engine stand-in.
static class Level
{
	public static void Load(int index = 1, string name = "L1")
	{
		PlayerPrefs.DeleteAll();
		Engine.LoadLevel(index, name);
	}

	public static GameObject Make(string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (System.Type type in components) go.AddComponent(type);
		return go;
	}

	public static AnimationClip Clip(string name, float length = 1)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	public static AudioClip Sound(string name, float length = 1)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	public static void AddClips(GameObject go, params string[] names)
	{
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(Clip(name), name);
	}
}
