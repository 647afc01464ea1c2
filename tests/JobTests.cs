/*
 * Xunit tests that each load a fresh scene through Program.LoadScene, step it with Run and check
 * what the enemy's behaviour leaves visible: player health, sound, stain, flash, animator
 * triggers, the HUD panel, aim and the ground check. Time.time is static and a load never resets
 * it, so every wait is measured from the current time.
 */
using UnityEngine;
using Xunit;

// Each test loads a fresh scene.
public class JobTests
{
	/// <summary>
	/// Steps 1/60 s frames until the given seconds pass or until returns true, tested before each
	/// frame; 1.1 s is about 66 frames.
	/// </summary>
	static void Run(float seconds, System.Func<bool> until = null)
	{
		for (float end = Time.time + seconds; Time.time < end && until?.Invoke() != true;)
			Engine.Frame(1 / 60f);
	}

	[Fact]
	public void EnemyShootsThePlayerEverySecond()
	{
		var enemy = Program.LoadScene("Level1");
		var health = enemy.Player.GetComponent<Police_Health>();
		// The first shot is expected near the one-second mark, so 1.1 s catches exactly one hit.
		Run(1.1f);
		Assert.Equal(1, health.health);
		Assert.True(enemy.plyerhitSound.isPlaying);
		Assert.True(enemy.bloodStain.activeSelf);
		Run(0.5f);
		Assert.False(enemy.bloodStain.activeSelf);
		Run(0.5f);
		Assert.Equal(0, health.health);
	}

	[Fact]
	public void GaurdHitDamagesTargetWithoutStainAndAMissDamagesNothing()
	{
		var enemy = Program.LoadScene("Level1");
		enemy.Player.name = "Gaurd";
		Run(1.1f);
		Assert.Equal(1, enemy.Player.GetComponent<Police_Health>().health);
		Assert.False(enemy.bloodStain.activeSelf);
		Assert.False(enemy.plyerhitSound.isPlaying);

		enemy = Program.LoadScene("Level1");
		// Physics.Raycast skips colliders on inactive objects, so the player cannot be hit, yet
		// the flash should still show.
		enemy.Player.SetActive(false);
		Run(1.1f);
		Assert.True(enemy.MuzzlFlash.activeSelf);
		Assert.Equal(2, enemy.Player.GetComponent<Police_Health>().health);
	}

	[Fact]
	public void PlayerDiesOnTheHitAtZeroAndTheLevelFailsThreeSecondsLater()
	{
		var enemy = Program.LoadScene("Level1");
		var triggers = enemy.Player.GetComponent<Animator>().triggers;
		var levelFailed = GameObject.Find("Hud").GetComponent<hudScript>().levelFailed;
		Run(5, () => triggers.Contains("death"));
		Assert.Equal(0, enemy.Player.GetComponent<Police_Health>().health);
		// The panel must turn on between 2.9 and 3.1 s after the frame the death trigger appeared.
		Run(2.9f);
		Assert.False(levelFailed.activeSelf);
		Run(0.2f);
		Assert.True(levelFailed.activeSelf);
		Assert.Single(triggers);
	}

	[Fact]
	public void InLevel4TheEnemyAimsNearerLevel()
	{
		float Pitch(string scene)
		{
			var enemy = Program.LoadScene(scene);
			enemy.Player.transform.position = new Vector3(0, 5, 10);
			Run(0.01f);
			return enemy.transform.TransformDirection(Vector3.forward).y;
		}
		Assert.True(Pitch("Level4") < Pitch("Level1"));
	}

	[Fact]
	public void StatesDriveTheAnimatorAndHoldFiresAtStart()
	{
		var enemy = Program.LoadScene("Level1");
		var anim = enemy.GetComponent<Animator>();
		Run(0.01f);
		Assert.Equal(new[] { "Hold" }, anim.triggers);
		Assert.InRange(anim.integers["Idle"], 0, 1);
		// State is set directly; the next frame is expected to hide the flash.
		enemy.state = 2;
		enemy.MuzzlFlash.SetActive(true);
		Run(0.01f);
		Assert.False(enemy.MuzzlFlash.activeSelf);
		Assert.Equal("Death", anim.triggers[^1]);
	}

	[Fact]
	public void GroundCheckingReachesOnlyGroundJustBelow()
	{
		var enemy = Program.LoadScene("Level1");
		Run(0.01f);
		Assert.True(enemy.GroundChecking());
		enemy.transform.position = new Vector3(0, 5, 0);
		Assert.False(enemy.GroundChecking());
	}
}
