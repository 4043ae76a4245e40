// Stand-in for the CameraFade script (a full-screen colour fade drawn with the GUI): only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	class Fade
	{
		public Color color;
		public bool fadeIn;
		public float duration, delay, elapsed;
		public Action onFinish;

		public float Alpha
		{
			get
			{
				float p = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : (elapsed >= delay ? 1f : 0f);
				return fadeIn ? 1f - p : p;
			}
		}
	}

	static CameraFade instance;
	readonly List<Fade> running = new List<Fade>();
	Fade current;
	Texture2D texture;

	// The alpha of the latest started fade (0 when there is none), for the host to print.
	public static float Alpha { get { return instance == null || instance.current == null ? 0f : instance.current.Alpha; } }

	public static void StartAlphaFade(Color color, bool isFadeIn, float duration, float delay)
	{
		StartAlphaFade(color, isFadeIn, duration, delay, null);
	}

	// Each call is a fade of its own; a later one is drawn instead but cancels no earlier callback.
	public static void StartAlphaFade(Color color, bool isFadeIn, float duration, float delay, Action onFinish)
	{
		if (instance == null)
		{
			var go = new GameObject("CameraFade");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<CameraFade>();
			instance.texture = new Texture2D(1, 1);
			instance.texture.name = "CameraFade";
		}
		var f = new Fade { color = color, fadeIn = isFadeIn, duration = duration, delay = delay, onFinish = onFinish };
		instance.running.Add(f);
		instance.current = f;
	}

	void Update()
	{
		foreach (Fade f in running.ToArray())
		{
			f.elapsed += Time.deltaTime;
			if (f.elapsed < f.delay + f.duration) continue;
			running.Remove(f);
			if (f.onFinish != null) f.onFinish();
		}
	}

	void OnGUI()
	{
		if (current == null || current.Alpha <= 0f) return;
		Color old = GUI.color;
		GUI.depth = -1000;
		GUI.color = new Color(current.color.r, current.color.g, current.color.b, current.Alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
		GUI.color = old;
	}
}
