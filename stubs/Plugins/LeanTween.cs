// Stand-in for the LeanTween plug-in: tweens run linearly on the game clock (easing is ignored),
// driven by Engine.OnFrame. When time plus delay has passed the end value is put in place and the
// setOnComplete action runs; a ping-pong tween never completes; cancel drops an object's tweens
// without their actions.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutQuad, easeInSine, easeOutSine, easeInBack, easeOutBack, easeOutElastic }

public class LTDescr
{
	internal GameObject target;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Func<Vector3, Vector3> end;
	internal float startTime;
	internal float time;
	internal float delay;
	internal bool begun;
	internal bool pingPong;
	internal Vector3 from;
	internal Vector3 to;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease) { return this; }

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	public LTDescr setLoopPingPong() { pingPong = true; return this; }
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		return Add(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, v => to);
	}

	public static LTDescr moveLocalX(GameObject go, float x, float time)
	{
		// The y and z read when the tween begins are written back every frame, so any other change
		// to those axes during the tween is undone; LeanTween's moveLocalX sets only x and keeps
		// the current y and z.
		return Add(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, v => new Vector3(x, v.y, v.z));
	}

	public static LTDescr moveLocalY(GameObject go, float y, float time)
	{
		return Add(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, v => new Vector3(v.x, y, v.z));
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		return Add(go, time, () => go.transform.position, v => go.transform.position = v, v => to);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		return Add(go, time, () => go.transform.localScale, v => go.transform.localScale = v, v => to);
	}

	public static LTDescr rotate(GameObject go, Vector3 to, float time)
	{
		return Add(go, time, () => go.transform.rotation.eulerAngles, v => go.transform.rotation = Quaternion.Euler(v), v => to);
	}

	public static void cancel(GameObject go)
	{
		tweens.RemoveAll(d => d.target == go);
	}

	static LTDescr Add(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
	{
		LTDescr d = new LTDescr { target = go, time = time, get = get, set = set, end = end, startTime = Time.time };
		tweens.Add(d);
		Engine.OnFrame -= Tick;
		Engine.OnFrame += Tick;
		return d;
	}

	static void Tick()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d)) continue;
			if (d.target == null)
			{
				tweens.Remove(d);
				continue;
			}
			float start = d.startTime + d.delay;
			if (Time.time < start) continue;
			if (!d.begun)
			{
				d.begun = true;
				d.from = d.get();
				d.to = d.end(d.from);
			}
			float t = d.time > 0f ? (Time.time - start) / d.time : 1f;
			if (d.pingPong) t = t % 2f <= 1f ? t % 2f : 2f - t % 2f;
			else if (t >= 1f)
			{
				d.set(d.to);
				tweens.Remove(d);
				if (d.onComplete != null) d.onComplete();
				continue;
			}
			d.set(d.from + (d.to - d.from) * t);
		}
	}
}
