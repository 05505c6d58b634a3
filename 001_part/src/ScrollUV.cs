/*
 * Scrolls the renderer's main texture offset each frame by elapsed time multiplied by the per-axis
 * speeds.
 */
using UnityEngine;

[System.Serializable]
public class ScrollUV : MonoBehaviour {
	public float scrollSpeed_X = 0.5F;
	public float scrollSpeed_Y = 0.5F;

void Update() {
    float offset_X = Time.time * scrollSpeed_X;
    float offset_Y = Time.time * scrollSpeed_Y;
    renderer.material.mainTextureOffset = new Vector2(offset_X, offset_Y);
}
}
