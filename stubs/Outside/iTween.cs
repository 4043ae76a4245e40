// Stand-in for the iTween tweening library: only the members the game calls, written from its callers.
// A tween is a component on its target, advanced every frame by Time.deltaTime; it destroys itself at its end.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens move, shake or punch a transform along straight lines or straight-segment paths, with
/// five ease curves where iTween offers many more.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeInCubic, easeOutCubic, easeInOutCubic }

	enum Kind { MoveTo, MoveFrom, MoveBy, Shake, Punch }

	Kind kind;
	/// <summary>
	/// With no easetype given the curve is easeOutCubic, whereas iTween's own default is
	/// easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.easeOutCubic;   // the game always names one where the curve matters
	float time = 1f, delay, lookTime, elapsed;
	bool started, orient;
	string onStart, onComplete;
	Vector3 values, from, to;               // values: the numbers given; from/to: set when the delay ends
	readonly bool[] axes = new bool[3];     // which of x, y, z the tween names
	Transform[] path;
	Vector3[] points;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// With an odd number of arguments the last key is silently dropped, whereas iTween logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch); }

	// Jumps to the given values at once; after the delay it tweens back to where the object was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.MoveFrom);
		Vector3 was = target.transform.position, p = was;
		for (int i = 0; i < 3; i++) if (t.axes[i]) p[i] = t.values[i];
		target.transform.position = p;
		t.to = was;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = Kind.Shake;
		t.values = amount;
		t.time = time;
		for (int i = 0; i < 3; i++) t.axes[i] = amount[i] != 0f;
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent) { PutOnPath(target.transform, path, percent); }
	/// <summary>
	/// The object lands on a straight-segment path, whereas iTween places it on a Catmull-Rom curve
	/// through the points.
	/// </summary>
	public static void PutOnPath(Transform target, Transform[] path, float percent) { target.position = PointOnPath(path, percent); }
	public static Vector3 PointOnPath(Transform[] path, float percent) { return PointOn(Positions(path), percent); }

	public static void DrawPath(Transform[] path)
	{
		if (path == null) return;
		for (int i = 1; i < path.Length; i++)
			if (path[i - 1] != null && path[i] != null) Gizmos.DrawLine(path[i - 1].position, path[i].position);
	}

	static Vector3[] Positions(Transform[] path)
	{
		var p = new Vector3[path.Length];
		for (int i = 0; i < p.Length; i++) p[i] = path[i].position;
		return p;
	}

	// Piecewise linear by length: percent 0 is the first point, 1 the last.
	static Vector3 PointOn(Vector3[] p, float percent)
	{
		// Paths are straight lines between points, whereas iTween interpolates a Catmull-Rom curve
		// through them.
		float total = 0f;
		for (int i = 1; i < p.Length; i++) total += Vector3.Distance(p[i - 1], p[i]);
		float left = Mathf.Clamp01(percent) * total;
		for (int i = 1; i < p.Length; i++)
		{
			float len = Vector3.Distance(p[i - 1], p[i]);
			if (len > 0f && left <= len) return Vector3.Lerp(p[i - 1], p[i], left / len);
			left -= len;
		}
		return p[p.Length - 1];
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		var h = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		if (h.ContainsKey("time")) t.time = Convert.ToSingle(h["time"]);
		if (h.ContainsKey("delay")) t.delay = Convert.ToSingle(h["delay"]);
		if (h.ContainsKey("looktime")) t.lookTime = Convert.ToSingle(h["looktime"]);
		t.orient = h["orienttopath"] is bool b && b;
		t.onStart = h["onstart"] as string;
		t.onComplete = h["oncomplete"] as string;
		object e = h["easetype"];
		if (e is EaseType et) t.ease = et;
		else if (e != null && Enum.TryParse(e.ToString(), true, out EaseType parsed)) t.ease = parsed;
		else if (e != null) Debug.LogError("iTween: unknown easetype " + e);
		t.path = h["path"] as Transform[];
		if (h["position"] is Vector3 pos) { t.values = pos; t.axes[0] = t.axes[1] = t.axes[2] = true; }
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (h.ContainsKey(names[i])) { t.values[i] = Convert.ToSingle(h[names[i]]); t.axes[i] = true; }
		return t;
	}

	void Begin()
	{
		from = kind == Kind.Punch ? transform.localEulerAngles : transform.position;
		if (kind == Kind.MoveTo) { to = from; for (int i = 0; i < 3; i++) if (axes[i]) to[i] = values[i]; }
		if (kind == Kind.MoveBy) to = from + values;
		if (path != null)
		{
			// As in iTween, the path starts from where the object is.
			points = new Vector3[path.Length + 1];
			points[0] = from;
			Array.Copy(Positions(path), 0, points, 1, path.Length);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!started)
		{
			if (elapsed < delay) return;
			started = true;
			elapsed -= delay;
			Begin();
			if (onStart != null) gameObject.SendMessage(onStart);
		}
		// The small allowance keeps float sums of frame steps from ending a whole-frame tween a frame late.
		float t = time > 0f ? Mathf.Clamp01(elapsed / time + 1e-5f) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			if (onComplete != null) gameObject.SendMessage(onComplete);
			Destroy(this);
		}
	}

	void Apply(float t)
	{
		bool end = t >= 1f;
		if (points != null)
		{
			Vector3 next = end ? points[points.Length - 1] : PointOn(points, Eased(t));
			Vector3 dir = next - transform.position;
			transform.position = next;
			if (orient && dir.magnitude > 0f)
			{
				Quaternion look = Quaternion.LookRotation(dir);
				transform.rotation = lookTime > 0f ? Quaternion.Slerp(transform.rotation, look, Time.deltaTime / lookTime) : look;
			}
			return;
		}
		Vector3 p = kind == Kind.Punch ? transform.localEulerAngles : transform.position;
		for (int i = 0; i < 3; i++)
		{
			if (!axes[i]) continue;
			if (kind == Kind.Shake) p[i] = end ? from[i] : from[i] + UnityEngine.Random.Range(-values[i], values[i]);
			else if (kind == Kind.Punch) p[i] = end ? from[i] : from[i] + values[i] * Mathf.Sin(t * 4f * Mathf.PI) * (1f - t);
			else p[i] = end ? to[i] : from[i] + (to[i] - from[i]) * Eased(t);
		}
		if (kind == Kind.Punch) transform.localEulerAngles = p;
		else transform.position = p;
	}

	float Eased(float t)
	{
		switch (ease)
		{
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			default: return t;
		}
	}
}
