// The start: lays out the scene, as Unity's editor would, and plays it from typed commands.
using System;
using System.Linq;
using UnityEngine;
using static UnityEngine.Object;

public static class Program {

	/// <summary>
	/// Player.New first empties the scene, coroutines, held input and clock, so every call builds a
	/// fresh scene.
	/// </summary>
	public static void Scene() {
		Player.New();
		// Camera.main below finds this camera by scanning the scene, so it has to be made first.
		new GameObject("Camera").AddComponent<Camera>().transform.Rotate(0, 30, 0);
		var gun = new GameObject("Gun");
		gun.AddComponent<Animator>();
		gun.AddComponent<AudioSource>();
		var fire = gun.AddComponent<BulletFire>();
		fire.Particletest = gun.AddComponent<ParticleSystem>();
		fire.fire_sound = new AudioClip { name = "fire_sound" };
		fire.reload = new AudioClip { name = "reload" };
		fire.bulletSpawn = gun.transform;
		fire.rateOfFire = 10;
		fire.bulletPrefab = Hidden("Bullet");
		fire.bulletPrefab.AddComponent<Rigidbody>();
		var manager = new GameObject("GameManager");
		manager.AddComponent<ScoreManager>();
		manager.AddComponent<gameOver>().overlay = Hidden("overlay");
		manager.AddComponent<TutorialInfo>().isPlaying = true;
		var game = manager.AddComponent<GameManager>();
		game.GameStratedMesege = Hidden("GameStratedMesege");
		game.GamePause = new GameObject("GamePause");
		game.cameraPosition = Camera.main.transform;
		game.prefeb = new[] { Hidden("UFO 1"), Hidden("UFO 2"), Hidden("UFO 3") };
		foreach (var ufo in game.prefeb) ufo.AddComponent<UFO>();
		game.bossPrefab = Hidden("Boss");
		game.boss_spwan_position = new GameObject("boss_spwan_position").transform;
		game.boss_spwan_position.position = new Vector3(0, 10, 50);
		new GameObject("ROTATING_BASE").AddComponent<ROTATING_BASE>();
		new GameObject("Effects").AddComponent<Effects>().transform.position = new Vector3(0, 0, 10);
	}

	/// <summary>
	/// Press and Release before the frame leave the button in both the down and up sets for that
	/// one frame, though no longer held; the frame then clears both sets.
	/// </summary>
	public static void Tap(string button) {
		Input.Press(button);
		Input.Release(button);
		Player.Frame();
	}

	/// <summary>
	/// An inactive object gets no Start or Update calls and FindObjectOfType skips it, while
	/// Instantiate gives active copies.
	/// </summary>
	static GameObject Hidden(string name) {
		var g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Takes the first component in scene order, inactive objects included, that has a public field
	/// of that name, and converts the text to the field's type: "set no_of_ufo 0" stores the int 0.
	/// </summary>
	static void Set(string name, string value) {
		var script = Player.scene.SelectMany(g => g.components).First(c => c.GetType().GetField(name) != null);
		var field = script.GetType().GetField(name);
		field.SetValue(script, Convert.ChangeType(value, field.FieldType));
	}

	public static void Main() {
		Scene();
		var game = FindObjectOfType<GameManager>();
		var gun = FindObjectOfType<BulletFire>();
		for (string line; (line = Console.ReadLine()) != null;) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (words[0]) {
					case "run": Player.Run(float.Parse(words[1])); break;
					// Fire1 stays held through the run; the Tap then presses it again, releases it
					// and plays one more frame so scripts see it come up.
					case "fire": Input.Press("Fire1"); Player.Run(float.Parse(words[1])); Tap("Fire1"); break;
					case "esc": Tap("Escape"); break;
					case "pause": game.PauseGame(); Player.Frame(); break;
					case "set": Set(words[1], words[2]); break;
					default: throw new FormatException();
				}
			} catch (Exception e) when (e is not System.Reflection.TargetInvocationException) {
				Console.WriteLine("can't read: " + line);
				continue;
			}
			// The played list is never cleared, so counts are totals since start, such as
			// "fire_sound x9" after nine shots.
			var sounds = gun.GetComponent<AudioSource>().played.GroupBy(c => c.name).Select(k => k.Key + " x" + k.Count());
			Console.WriteLine($"time {Time.time:F2} ammo {FindObjectOfType<ScoreManager>().ammo} isPaused {game.isPaused} timeScale {Time.timeScale} volume {AudioListener.volume} Ufo_wave {game.Ufo_wave} no_of_ufo {game.no_of_ufo} message {game.GameStratedMesege.active} pause menu {game.GamePause.active}\ntriggers [{string.Join(", ", gun.GetComponent<Animator>().triggers)}] sounds [{string.Join(", ", sounds)}]");
			// For each name, the position and facing shown belong to the last active object of
			// that name in the scene list.
			foreach (var kind in Player.scene.Where(g => g.active).GroupBy(g => g.name, g => g.transform))
				Console.WriteLine($"  {kind.Key} x{kind.Count()} at {kind.Last().position} facing {kind.Last().forward}");
		}
	}
}
