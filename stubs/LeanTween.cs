// Replacement for the LeanTween tweening library, which no package registry serves: only the two
// calls that the game makes, run by the engine stand-in's frames. The engine is not rebuilt here.
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	internal class Tween
	{
		public GameObject target;
		public float from, to, time, elapsed;
	}

	internal static readonly List<Tween> tweens = new List<Tween>();

	/// <summary>Stops the object's tweens where they are.</summary>
	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(t => t.target == gameObject);
	}

	/// <summary>Moves localPosition.x to `to`, evenly over `time` seconds of frames.</summary>
	public static void moveLocalX(GameObject gameObject, float to, float time)
	{
		tweens.Add(new Tween { target = gameObject, from = gameObject.transform.localPosition.x, to = to, time = time });
	}

	internal static void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			t.elapsed += Time.deltaTime;
			float done = t.time > 0 ? Mathf.Clamp(t.elapsed / t.time, 0, 1) : 1;
			Vector3 p = t.target.transform.localPosition;
			p.x = t.from + (t.to - t.from) * done;
			t.target.transform.localPosition = p;
			if (done >= 1)
				tweens.Remove(t);
		}
	}
}
