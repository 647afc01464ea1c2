/*
 * Builds one scene by hand and runs it without an editor. LoadScene creates a player, a HUD,
 * ground and an enemy whose fields point at the player and at inactive effect objects. Main steps
 * 1/60 s frames until the HUD's level-failed object turns active or ten seconds pass, then prints
 * the result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the engine's part for one scene.
public static class Program
{
	// Loads the scene, laid out as the editor would hold it.
	public static Enemy LoadScene(string name)
	{
		// Must come first: it empties the engine's object list, so anything made before it would
		// vanish.
		SceneManager.LoadScene(name);
		var player = new GameObject("Player");
		player.transform.position = new Vector3(0, 0, 10);
		player.AddComponent<Collider>();
		player.AddComponent<Animator>();
		player.AddComponent<Police_Health>().health = 2;
		new GameObject("Hud").AddComponent<hudScript>().levelFailed = Hidden("LevelFailed");
		// A unit box centred at y -0.6 has its top at -0.1, just under the enemy at the origin.
		new GameObject("Ground").AddComponent<Collider>().transform.position = new Vector3(0, -0.6f, 0);
		var enemy = new GameObject("Enemy");
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<DamageManager>();
		enemy.AddComponent<Animator>();
		enemy.AddComponent<enemyHold>();
		var script = enemy.AddComponent<Enemy>();
		script.Player = player;
		script.Target = script.playerCam = player.transform;
		script.targetPosition = player.transform.position;
		script.MuzzlFlash = Hidden("MuzzleFlash");
		script.bloodStain = Hidden("BloodStain");
		script.plyerhitSound = enemy.AddComponent<AudioSource>();
		return script;
	}

	/// <summary>
	/// Returns an inactive object, which Find and the frame loop skip, so callers keep the returned
	/// reference.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	static void Main()
	{
		var enemy = LoadScene("Level1");
		var levelFailed = GameObject.Find("Hud").GetComponent<hudScript>().levelFailed;
		while (!levelFailed.activeSelf && Time.time < 10)
			Engine.Frame(1 / 60f);
		var health = enemy.Player.GetComponent<Police_Health>().health;
		System.Console.WriteLine($"health {health}, level failed shown: {levelFailed.activeSelf}, at {Time.time:0.00} s");
	}
}
