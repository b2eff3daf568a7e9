// Small working replacement for the GoKit tween library: local position tweens advanced every
// frame by a driver object, with loops and an ease.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoEaseType { Linear, SineOut }

public class GoTweenConfig
{
	public Vector3 endPosition;
	public bool isRelative;
	public int iterations = 1;
	public GoLoopType loopType;
	public GoEaseType easeType;

	public GoTweenConfig localPosition(Vector3 _end, bool _isRelative)
	{
		endPosition = _end;
		isRelative = _isRelative;
		return this;
	}

	public GoTweenConfig setIterations(int _iterations, GoLoopType _loopType)
	{
		iterations = _iterations;
		loopType = _loopType;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType _easeType)
	{
		easeType = _easeType;
		return this;
	}
}

public class GoTween
{
	public Transform target;
	public float duration, elapsed;
	public GoTweenConfig config;
	public Vector3 start;
}

/// <summary>The driver: one object in the scene whose Update advances every tween.</summary>
public class Go : MonoBehaviour
{
	List<GoTween> tweens = new List<GoTween>();

	public static GoTween to(Transform _target, float _duration, GoTweenConfig _config)
	{
		Go go = FindObjectOfType<Go>() ?? new GameObject("GoKit").AddComponent<Go>();
		GoTween tween = new GoTween { target = _target, duration = _duration, config = _config, start = _target.localPosition };
		go.tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (GoTween t in tweens.ToArray())
		{
			if (!t.target)
			{
				tweens.Remove(t);
				continue;
			}
			t.elapsed += Time.deltaTime;
			int iteration = (int)(t.elapsed / t.duration);
			bool done = t.config.iterations >= 0 && iteration >= t.config.iterations;
			float f = done ? 1f : t.elapsed / t.duration - iteration;
			if (t.config.loopType == GoLoopType.PingPong && iteration % 2 == 1 && !done)
				f = 1f - f;
			if (t.config.easeType == GoEaseType.SineOut)
				f = (float)Math.Sin(f * Math.PI / 2);
			Vector3 end = t.config.isRelative ? t.start + t.config.endPosition : t.config.endPosition;
			t.target.localPosition = Vector3.Lerp(t.start, end, f);
			if (done)
				tweens.Remove(t);
		}
	}
}
