/*
 * Tracks racers around a closed ring of checkpoints. Start snapshots the racers list into
 * TargetData, so racers added later are not followed. Each Update counts only a move to a
 * neighbouring checkpoint, updating progress, frame reached and wrong-way state. It then re-ranks
 * every racer and raises position changes before lap completions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Follows each racer through the track's checkpoints, in order: the lap count, going the wrong way
/// and the position (0 = first; more checkpoints passed first, then who got there earlier).
/// </summary>
public class LapCounter : MonoBehaviour
{
	public class TargetData
	{
		public Transform target;
		public int checkpoint;
		public int progress;
		public int laps;
		public int position;
		public bool wrongWay;
		public int reachedFrame;
	}

	public event Action<TargetData, int> onLapCompleted;
	public event Action<TargetData, bool> onWrongWayChanged;
	public event Action<TargetData, int> onPositionChanged;
	public List<Transform> checkpoints = new List<Transform>();
	public List<Transform> racers = new List<Transform>();
	private List<TargetData> data;

	private void Start()
	{
		data = racers.Select((r, i) => new TargetData { target = r, position = i }).ToList();
	}

	public int NearestCheckpoint(Vector3 _position)
	{
		return checkpoints.IndexOf(checkpoints.OrderBy(c => Vector3.Distance(c.position, _position)).First());
	}

	private void Update()
	{
		int n = checkpoints.Count;
		List<TargetData> lapsDone = new List<TargetData>();
		foreach (TargetData d in data)
		{
			int nearest = NearestCheckpoint(d.target.position);
			// With n = 6 and checkpoint 5, nearest 0 equals (5 + 1) % 6, so step is +1; nearest 3
			// gives 0 and the racer is skipped this frame.
			int step = nearest == (d.checkpoint + 1) % n ? 1 : nearest == (d.checkpoint + n - 1) % n ? -1 : 0;
			if (step == 0)
				continue;
			d.checkpoint = nearest;
			d.progress += step;
			d.reachedFrame = Time.frameCount;
			// The event fires only when the direction flips, not on every backward step.
			if (d.wrongWay != step < 0)
			{
				d.wrongWay = step < 0;
				if (onWrongWayChanged != null)
					onWrongWayChanged(d, d.wrongWay);
			}
			// Integer division: with n = 6, progress 6 makes lap 1. Going back to 5 and forward to
			// 6 again does not count it twice, since 1 > 1 is false.
			if (d.progress / n > d.laps)
			{
				d.laps = d.progress / n;
				lapsDone.Add(d);
			}
		}
		// OrderBy is stable, so at the start, with equal progress and frames, racers keep their
		// list order.
		List<TargetData> order = data.OrderByDescending(d => d.progress).ThenBy(d => d.reachedFrame).ToList();
		foreach (TargetData d in data)
			if (order.IndexOf(d) != d.position)
			{
				d.position = order.IndexOf(d);
				if (onPositionChanged != null)
					onPositionChanged(d, d.position);
			}
		// Lap events come after positions are updated, so a handler such as RaceState's reads the
		// new position.
		foreach (TargetData d in lapsDone)
			if (onLapCompleted != null)
				onLapCompleted(d, d.laps);
	}
}
