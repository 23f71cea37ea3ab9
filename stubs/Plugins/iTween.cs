// Stand-in for the iTween plug-in: each call adds an iTween component to the tweened object that
// moves, scales or rotates it linearly on the game clock (easing is ignored). When time (default 1)
// plus delay has passed it puts the end value in place, sends onupdate once (ValueTo: with the end
// value), removes itself and sends oncomplete (to oncompletetarget, default the tweened object).
// A looping tween never completes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInSine, easeOutSine, easeOutCirc, easeInBack, easeOutBack, easeInOutBack, easeOutBounce, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	string property;	// "position", "scale", "rotation" or null for ValueTo
	string method;		// "to", "from", "by", "punch" or "value"
	bool isLocal;
	bool looping;
	bool pingPong;
	bool begun;
	float startTime;
	float time;
	Vector3 from;
	Vector3 to;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is dropped here, while iTween itself logs an error and returns null
		// when the count is odd.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "position", "to"); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "position", "from"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotation", "to"); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotation", "from"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotation", "by"); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "scale", "punch"); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void PunchRotation(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "rotation", "punch"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, null, "value"); }

	static void Launch(GameObject target, Hashtable args, string property, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.property = property;
		tween.method = method;
		tween.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.startTime = Time.time + (args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f);
		tween.looping = args.Contains("looptype") && args["looptype"].ToString() != "none";
		tween.pingPong = tween.looping && args["looptype"].ToString() == "pingPong";
		if (method == "from")
		{
			// A From tween jumps to the given value at once and goes back to where it was.
			tween.to = tween.Get();
			tween.from = tween.Target(tween.to);
			tween.Set(tween.from);
		}
	}

	void Update()
	{
		if (Time.time < startTime) return;
		if (!begun) Begin();
		float t = time > 0f ? (Time.time - startTime) / time : 1f;
		if (looping)
		{
			t = pingPong ? (t % 2f <= 1f ? t % 2f : 2f - t % 2f) : t % 1f;
			Apply(t);
			return;
		}
		if (t < 1f)
		{
			Apply(t);
			return;
		}
		Apply(1f);
		Send(args["onupdatetarget"], args["onupdate"], method == "value" ? args["to"] : args["onupdateparams"]);
		Destroy(this);
		Send(args["oncompletetarget"], args["oncomplete"], args["oncompleteparams"]);
	}

	void Begin()
	{
		begun = true;
		if (method == "value" || method == "from") return;
		from = Get();
		path = args["path"] as Vector3[];
		if (method == "punch") to = from;
		else if (method == "by") to = from + (Vector3)args["amount"] * 360f;
		else to = path != null ? path[path.Length - 1] : Target(from);
		if (args.Contains("speed")) time = (to - from).magnitude / Convert.ToSingle(args["speed"]);
	}

	// The end value: the property's own key (a Vector3 or a Transform), then any x, y, z given.
	Vector3 Target(Vector3 current)
	{
		object v = args[property];
		Vector3 end = current;
		if (v is Vector3) end = (Vector3)v;
		else if (v is Transform) end = property == "position" ? ((Transform)v).position : property == "scale" ? ((Transform)v).localScale : ((Transform)v).rotation.eulerAngles;
		if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) end.z = Convert.ToSingle(args["z"]);
		return end;
	}

	void Apply(float t)
	{
		// Punch tweens never move the transform in this stub, while iTween shakes the value and
		// lets it settle back to where it began.
		if (property == null || method == "punch") return;
		if (path != null && path.Length > 1)
		{
			float s = t * (path.Length - 1);
			int i = Mathf.Min((int)s, path.Length - 2);
			Set(Vector3.Lerp(path[i], path[i + 1], s - i));
		}
		else Set(from + (to - from) * t);
	}

	Vector3 Get()
	{
		Transform tr = transform;
		if (property == "position") return isLocal ? tr.localPosition : tr.position;
		if (property == "scale") return tr.localScale;
		return (isLocal ? tr.localRotation : tr.rotation).eulerAngles;
	}

	void Set(Vector3 v)
	{
		Transform tr = transform;
		if (property == "position") { if (isLocal) tr.localPosition = v; else tr.position = v; }
		else if (property == "scale") tr.localScale = v;
		else if (isLocal) tr.localRotation = Quaternion.Euler(v);
		else tr.rotation = Quaternion.Euler(v);
	}

	void Send(object target, object methodName, object value)
	{
		if (methodName == null) return;
		GameObject go = target as GameObject ?? gameObject;
		if (value == null) go.SendMessage(methodName.ToString(), SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(methodName.ToString(), value, SendMessageOptions.DontRequireReceiver);
	}
}
