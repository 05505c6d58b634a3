// Stand-in for the NGUI widgets that the scripts use: a label's text, and a tween of a transform's
// scale that plays forward or in reverse, once or back and forth.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	float factor;
	float direction = 1;
	List<Action> onFinished = new List<Action>();

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }
	public void AddOnFinished(Action callback) { onFinished.Add(callback); }

	void Play(float towards)
	{
		direction = towards;
		enabled = true;
	}

	void Update()
	{
		factor += direction * Time.deltaTime / duration;
		bool ended = factor >= 1 || factor <= 0;
		factor = Math.Clamp(factor, 0f, 1f);
		OnUpdate(factor);
		if (!ended) return;
		if (style == Style.PingPong)
		{
			direction = -direction;
			return;
		}
		enabled = false;
		foreach (Action callback in onFinished.ToArray()) callback();
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1);
	public Vector3 to = new Vector3(1, 1, 1);

	protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}
