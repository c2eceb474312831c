// Stand-in for the iTween tweening plug-in, which can't be had here: a small working replacement
// written from its callers. MoveTo moves a target's y, linearly; Stop stops every running tween.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	static readonly List<iTween> running = new List<iTween>();
	Hashtable args;
	float from, to, time, elapsed;
	bool local, pingpong;

	// Key and value pairs; keys match whatever their case.
	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.local = Equals(args["isLocal"], true);
		tween.pingpong = Equals(args["looptype"], "pingpong");
		tween.to = Convert.ToSingle(args["y"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.from = tween.Position().y;
		running.Add(tween);
	}

	public static void Stop() {
		foreach (var tween in running) tween.enabled = false;
		running.Clear();
	}

	Vector3 Position() { return local ? transform.localPosition : transform.position; }

	void Update() {
		elapsed += Time.deltaTime;
		float k = elapsed / time;
		// A pingpong goes there and back again until it is stopped.
		if (pingpong) k = 1 - Math.Abs(k % 2 - 1);
		var p = Position();
		p.y = from + (to - from) * Mathf.Clamp(k, 0, 1);
		if (local) transform.localPosition = p; else transform.position = p;
		if (!pingpong && k >= 0.999f) {
			enabled = false;
			running.Remove(this);
			if (args["onComplete"] != null) gameObject.SendMessage((string)args["onComplete"]);
		}
	}
}
