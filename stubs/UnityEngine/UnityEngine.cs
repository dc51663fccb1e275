// A plain stand-in for the Unity engine: what the scripts call and a frame loop (Player); devices only keep state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z) {
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
	public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
	public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Quaternion(N.Quaternion q) { public static Quaternion identity => new(N.Quaternion.Identity); }

// Euler angles turn about z, x, then y.
public class Transform {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation.q);
	public void Rotate(float x, float y, float z) => rotation.q *= N.Quaternion.CreateFromYawPitchRoll(Radians(y), Radians(x), Radians(z));
	public void Rotate(Vector3 axis, float angle) => rotation.q *= Turn(axis, angle);
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		var turn = Turn(axis, angle);
		position = N.Vector3.Transform((N.Vector3)position - point, turn) + point;
		rotation.q = turn * rotation.q;
	}
	static float Radians(float degrees) => degrees * MathF.PI / 180;
	static N.Quaternion Turn(Vector3 axis, float angle) => N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), Radians(angle));
}

public class Object {
	public string name;
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		// The copy is always active and its components are shallow member copies; Unity's clone
		// keeps the original's active state and remaps references within the copied object.
		var copy = new GameObject(original.name) { transform = new Transform { position = position, rotation = rotation } };
		foreach (var c in original.components) copy.AddComponent((Component)c.MemberwiseClone());
		return copy;
	}
	public static void Destroy(GameObject obj, float t) => obj.destroyAt = Time.time + t;
	public static T FindObjectOfType<T>() where T : Component => Player.scene.Where(g => g.active).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class GameObject : Object {
	public Transform transform = new();
	public bool active = true;
	internal List<Component> components = new();
	internal float destroyAt = float.MaxValue;
	public GameObject(string name) { this.name = name; Player.scene.Add(this); }
	/// <summary>
	/// Only sets the flag; Unity also calls OnEnable or OnDisable on the scripts.
	/// </summary>
	public void SetActive(bool value) => active = value;
	public T AddComponent<T>() where T : Component, new() => AddComponent(new T());
	internal T AddComponent<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
	internal bool started;
	public void StartCoroutine(IEnumerator routine) => Player.Resume(routine);
	public static void print(object message) => Console.WriteLine(message);
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public static class Time { public static float deltaTime, time, timeScale = 1; }

public enum KeyCode { Escape }

public static class Input {
	static HashSet<string> held = new(), down = new(), up = new();
	public static void Press(string name) { held.Add(name); down.Add(name); }
	public static void Release(string name) { held.Remove(name); up.Add(name); }
	public static bool GetButton(string name) => held.Contains(name);
	public static bool GetButtonUp(string name) => up.Contains(name);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
	internal static void Clear(bool all) { down.Clear(); up.Clear(); if (all) held.Clear(); }
}

public static class Random {
	static System.Random random = new();
	public static float Range(float min, float max) => min + (max - min) * (random.Next(16777217) / 16777216f);
	public static int Range(int min, int max) => random.Next(min, max);
}

/// <summary>
/// Returns the camera on the first active object that has one, whatever its tag; Unity returns the
/// first enabled camera tagged MainCamera.
/// </summary>
public class Camera : Component { public static Camera main => FindObjectOfType<Camera>(); }

public static class AudioListener { public static float volume = 1; }

public class AudioClip : Object { }

public class AudioSource : Component {
	public List<AudioClip> played = new();
	/// <summary>
	/// Only records the clip and ignores volumeScale; Unity plays the sound.
	/// </summary>
	public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
}

public class Animator : Component {
	public HashSet<string> triggers = new();
	public void SetTrigger(string name) => triggers.Add(name);
	public void Rebind() => triggers.Clear();
}

public class ParticleSystem : Component {
	public bool enableEmission, isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}

/// <summary>
/// Velocity is only stored and never moves the object, unlike Unity's physics.
/// </summary>
public class Rigidbody : Component { public Vector3 velocity; }

public static class Player {
	public const float step = 0.02f;
	public static List<GameObject> scene = new();
	static List<(IEnumerator routine, float at)> routines = new();

	public static void New() { scene.Clear(); routines.Clear(); Input.Clear(true); Time.time = 0; Time.timeScale = AudioListener.volume = 1; }

	public static void Run(float seconds) { for (int n = (int)MathF.Round(seconds / step); n > 0; n--) Frame(); }

	public static void Frame() {
		foreach (var s in Scripts().Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
		Time.deltaTime = step;
		if (Time.timeScale > 0) foreach (var s in Scripts()) Call(s, "FixedUpdate");
		Time.time += Time.deltaTime = step * Time.timeScale;
		foreach (var s in Scripts()) Call(s, "Update");
		foreach (var r in routines.Where(r => r.at <= Time.time).ToList()) { routines.Remove(r); Resume(r.routine); }
		scene.RemoveAll(g => g.destroyAt <= Time.time);
		Input.Clear(false);
	}

	internal static void Resume(IEnumerator routine) { if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0))); }

	static List<MonoBehaviour> Scripts() => scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

	static void Call(MonoBehaviour script, string method) => script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, null);
}
