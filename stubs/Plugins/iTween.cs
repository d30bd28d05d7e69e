// Stand-in for the iTween plugin: Hash builds the argument table and MoveTo adds an iTween
// component that moves the transform in a straight line, then sends the "oncomplete" message.
// Keys are read case-insensitively; every easetype moves linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	Vector3 from, to;
	float time, delay, elapsed;
	bool isLocal, running, finished;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves to "position" or to "x"/"y"/"z" (others unchanged) over "time" seconds after "delay".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var clean = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) clean[e.Key.ToString()] = e.Value;
		var tween = target.AddComponent<iTween>();
		tween.args = clean;
		tween.time = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : 1f;
		tween.delay = clean.Contains("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
		tween.isLocal = clean.Contains("islocal") && Convert.ToBoolean(clean["islocal"]);
	}

	Vector3 current
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (finished || args == null) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) Begin();
		float t = elapsed - delay;
		if (t < time) { current = Vector3.Lerp(from, to, t / time); return; }
		current = to;
		finished = true;
		Destroy(this);
		Complete();
	}

	void Begin()
	{
		running = true;
		// a newer move on the same object replaces one still running
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.running && !other.finished) { other.finished = true; Destroy(other); }
		from = current;
		to = from;
		if (args.Contains("position")) to = (Vector3)args["position"];
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
	}

	void Complete()
	{
		var method = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(method)) return;
		var target = args["oncompletetarget"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
