/*
 * xUnit tests that check the game scripts in the example scene, rebuilt for each test by the
 * constructor, while driving frames through Player.Run and Player.Frame and input through Input
 * and Program.Tap. The scene, clock and input sit in Player's static fields, so each test needs
 * Program.Scene to reset them first. Assertions read script fields and the recorded sounds,
 * triggers, particle flags and object positions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

public class JobTests {

	GameManager game;
	BulletFire gun;

	public JobTests() {
		Program.Scene();
		game = FindObjectOfType<GameManager>();
		gun = FindObjectOfType<BulletFire>();
	}

	/// <summary>
	/// Hidden prefabs are left out, so Active&lt;Rigidbody&gt; counts only fired bullets.
	/// </summary>
	static GameObject[] Active<T>() => Player.scene.Where(g => g.active && g.GetComponent<T>() != null).ToArray();

	[Fact]
	public void Fire() {
		gun.bulletSpawn.Rotate(0, 90, 0);
		Input.Press("Fire1");
		// Fifty frames of 0.02 s with the button held; at rateOfFire 10 the test allows 8 to 10
		// shots, each costing one of the 100 ammo.
		Player.Run(1);
		var bullets = Active<Rigidbody>();
		Assert.InRange(bullets.Length, 8, 10);
		Assert.Equal(100 - bullets.Length, FindObjectOfType<ScoreManager>().ammo);
		Assert.Equal(Enumerable.Repeat(gun.fire_sound, bullets.Length), gun.GetComponent<AudioSource>().played);
		Assert.Equal(new[] { "Shoot" }, gun.GetComponent<Animator>().triggers);
		Assert.True(gun.Particletest.isPlaying);
		Assert.Equal("(800.00, 0.00, 0.00)", bullets[0].GetComponent<Rigidbody>().velocity.ToString());
		Program.Tap("Fire1");
		Assert.False(gun.Particletest.isPlaying);
		Assert.Empty(gun.GetComponent<Animator>().triggers);
		// Bullets fired in the first second must still exist at about 4.0 s and be gone by about
		// 5.0 s.
		Player.Run(2.96f);
		Assert.Equal(bullets, Active<Rigidbody>());
		Player.Run(1);
		Assert.Empty(Active<Rigidbody>());
	}

	[Fact]
	public void ReloadRefillsAndHoldsFireFor2s() {
		FindObjectOfType<ScoreManager>().ammo = 1;
		Input.Press("Fire1");
		Player.Run(2.1f);
		Assert.Single(Active<Rigidbody>());
		Assert.Equal(100, FindObjectOfType<ScoreManager>().ammo);
		Assert.Equal(new[] { gun.fire_sound, gun.reload }, gun.GetComponent<AudioSource>().played);
		Assert.Equal(new[] { "DoReload" }, gun.GetComponent<Animator>().triggers);
		// A second bullet appears between 2.1 and 2.2 s, after the reload.
		Player.Run(0.1f);
		Assert.Equal(2, Active<Rigidbody>().Length);
	}

	[Fact]
	public void UfoEffectsAndRotatingBaseTurn() {
		var ufo = Instantiate(game.prefeb[0], new Vector3(10, 0, 0), Quaternion.identity).transform;
		var effects = FindObjectOfType<Effects>().transform;
		var spin = FindObjectOfType<ROTATING_BASE>().transform;
		Player.Frame();
		// (cos 5 sin 7, -sin 5, cos 5 cos 7); then 25, 100 and 1000 degrees turned
		Assert.Equal("(0.12, -0.09, 0.99)", effects.forward.ToString());
		// The frames end at 1 s; 10 cos 25° = 9.06 and 10 sin 25° = 4.23, the effects point (0, 0,
		// 10) turned 100° gives 9.85 and -1.74, and 1000° is 280°, facing (sin 280°, 0, cos 280°).
		Player.Run(0.98f);
		Assert.Equal("(9.06, 0.00, -4.23)", ufo.position.ToString());
		Assert.Equal("(9.85, 0.00, -1.74)", effects.position.ToString());
		Assert.Equal("(-0.98, 0.00, 0.17)", spin.forward.ToString());
	}

	[Fact]
	public void StartedMessageBlinksFrom1sStaysOnFrom4sTo8s() {
		var seen = "";
		// Samples fall at 0.26 s and every 0.5 s to 8.26 s, seventeen in all: off, off, blinking
		// from 1.26 s, on from 4.26 to 7.76 s, then off.
		for (Player.Run(0.26f); Time.time < 8.5f; Player.Run(0.5f))
			seen += game.GameStratedMesege.active ? "1" : "0";
		Assert.Equal("00101010111111110", seen);
	}

	[Fact]
	public void EscapePausesOnlyOutsideTheOverlayInTheTutorialAndPauseGameRunsTimeAgain() {
		var tutorial = FindObjectOfType<TutorialInfo>();
		var overlay = FindObjectOfType<gameOver>().overlay;
		overlay.SetActive(true);
		Program.Tap("Escape");
		overlay.SetActive(false);
		tutorial.isPlaying = false;
		Program.Tap("Escape");
		Assert.False(game.GamePause.active);
		tutorial.isPlaying = true;
		Program.Tap("Escape");
		Assert.True(game.GamePause.active);
		Assert.Equal(0, AudioListener.volume);
		// The three Tap frames add 0.02 s each, since the clock advances before the last frame's
		// Update stops time, so the clock stays at 0.06.
		Player.Run(1);
		Assert.Equal(0.06f, Time.time);
		game.PauseGame();
		Player.Run(1);
		Assert.True(Time.time > 0.5f);
	}

	// Counts the UFOs made, checking each where it appears; lower is `set no_of_ufo 0` each frame.
	int Spawned(float seconds, float x, bool lower) {
		var seen = Active<UFO>();
		// Frames are counted by truncation, unlike Player.Run, which rounds.
		for (int n = (int)(seconds / Player.step); n > 0; n--) {
			Player.Frame();
			foreach (var ufo in Active<UFO>().Except(seen).Select(g => g.transform)) {
				var p = ufo.position;
				Assert.True(Math.Abs(p.x) <= x && p.y >= 0 && p.y <= x / 2 && p.z >= -40 && p.z <= x);
				Assert.Equal(game.cameraPosition.rotation, ufo.rotation);
			}
			seen = Active<UFO>();
			if (lower) game.no_of_ufo = 0;
		}
		// The result counts all active UFOs, so totals carry over between calls.
		return seen.Length;
	}

	[Fact]
	public void UfoWavesComeAtTheirPaceUpToTheirCounts() {
		Assert.Equal(0, Spawned(1.8f, 35, false));
		Assert.Equal(1, Spawned(0.1f, 35, false));
		Assert.Equal(5, Spawned(20, 35, false));
		Assert.Equal(30, Spawned(24, 35, true));
		Assert.True(game.wave_complete);
		game.ultimate_wave = true;
		Assert.Equal(39, Spawned(30, 25, true));
		game.survival_mode = true;
		game.no_of_ufo = 0;
		Assert.Equal(47, Spawned(30, 25, false));
		game.rateOfinitialize = 2;
		game.resetWave = true;
		Player.Frame();
		Assert.Equal(0.5f, game.rateOfinitialize);
		Assert.Equal(0, game.Ufo_wave);
	}

	[Fact]
	public void BossIsHereMakesTheBossOnce() {
		// This frame runs every Start before the flag is set; Single then requires exactly one
		// active boss.
		Player.Frame();
		game.boss_is_here = true;
		Player.Run(1);
		var boss = Player.scene.Single(g => g.active && g.name == game.bossPrefab.name).transform;
		Assert.Equal(game.boss_spwan_position.position, boss.position);
		Assert.Equal(game.cameraPosition.rotation, boss.rotation);
	}
}
