/*
 * Plays the game end to end through Host, which takes script lines such as "wait 0.5", "press
 * Return", "release Dash" or "mouse x y". Objects are looked up by name. StartGame goes through
 * the two title screens into level 1. Each test then plays one stretch and checks timing through
 * alpha values, states, positions, health or load counts.
 */
using System;
using System.Linq;
using Framework;
using Framework.StatSystem;
using Project;
using Project.Actors.Player;
using Project.Display;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Project.Actors.Player.TwoButtonPlayerInput;

/// <summary>Whole jobs, played through the example host on the scenes that its builder makes.</summary>
public class GameTests
{
	private static readonly Vector3 Spring = new Vector3(-5, 0, 0);

	private static void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Step(line);
		}
	}

	/// <summary>Plays frame by frame until the condition holds, for at most the seconds given.</summary>
	private static void Until(Func<bool> condition, float seconds)
	{
		// Checks the condition before each 0.02 s step and stops as soon as it holds; the step
		// count is seconds × 60 truncated, so 2.5 gives 150 steps, and the final assertion fails
		// the test if the condition never held.
		for (int n = (int)(seconds * 60); n > 0 && !condition(); n -= 1)
		{
			Play("wait 0.02");
		}
		Assert.True(condition());
	}

	private static string Mouse(Vector3 ground)
	{
		// Maps a ground point to screen pixels at 50 per unit around (400, 300), so (4, 0, 2)
		// becomes "mouse 600 400".
		return "mouse " + (400 + 50 * ground.x) + " " + (300 + 50 * ground.z);
	}

	private static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	private static float Alpha(string name)
	{
		return Get<Image>(name).color.a;
	}

	private static GameObject Player { get { return GameObject.Find("Player"); } }

	private static State PlayerState { get { return Get<TwoButtonPlayerInput>("Player").state; } }

	private static GameObject StartGame()
	{
		Host.Start();
		// Each of the two Return presses comes 1.1 s after the last, which gets past both title
		// screens before level 1 is checked.
		Play("wait 1.1", "press Return", "release Return", "wait 1.1", "press Return", "release Return", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		return Player;
	}

	[Fact]
	public void IntroFadesInThenOutBeforeItsEndAndIsSkippedIntoTheGame()
	{
		Host.Start();
		// A Return at 0.5 s does not skip the intro: it shows in full at 1.6 s, is about half
		// faded by 2.4 s and is gone by 3.1 s, after which Space starts the game.
		Play("wait 0.5", "press Return", "wait 0.1", "release Return", "wait 1");
		Assert.Equal(1, Alpha("Intro1"));
		Play("wait 0.8");
		Assert.InRange(Alpha("Intro1"), 0.5f, 0.7f);
		Play("wait 0.7");
		Assert.Null(GameObject.Find("Intro1"));
		Play("wait 1.1", "press Space", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Player);
	}

	[Fact]
	public void DashTutorialWaitsForDashThenGivesWayToPlant()
	{
		StartGame();
		Play("press Return", "wait 1.5");
		Assert.Equal(1, Alpha("DashTutorial"));
		// The tutorial stays at full alpha until Dash is pressed, then fades over about 1 s and
		// gives way to PlantTutorial.
		Play("press Dash", "wait 0.5");
		Assert.InRange(Alpha("DashTutorial"), 0.4f, 0.6f);
		Play("wait 0.6");
		Assert.Null(GameObject.Find("DashTutorial"));
		Assert.NotNull(GameObject.Find("PlantTutorial"));
	}

	[Fact]
	public void InstructionsFadeOutOnTheFirstKey()
	{
		StartGame();
		Play("wait 2");
		Assert.Equal(1, Alpha("Instructions"));
		Play("press Return", "wait 1.5");
		Assert.InRange(Alpha("Instructions"), 0.4f, 0.6f);
		Play("release Return", "wait 1.6");
		Assert.Equal(0, Alpha("Instructions"));
	}

	[Fact]
	public void ScreenFadesOutAtStart()
	{
		StartGame();
		Assert.InRange(Alpha("FadeDisplay"), 0.8f, 0.95f);
		Play("wait 1");
		Assert.Equal(0, Alpha("FadeDisplay"));
	}

	[Fact]
	public void HudSizesItsBarsAt300PixelsAUnit()
	{
		StartGame().Interact(new Health.HurtAction(0.5f, Vector3.zero));
		Play("wait 0.02");
		StatusDisplay status = Get<StatusDisplay>("StatusDisplay");
		// Bars use 300 px per unit: health of 2 hurt by 0.5 leaves 1.5, or 450 px, and full
		// stamina of 1 is 300 px.
		Assert.Equal(450, status.healthBar.sizeDelta.x, 2);
		Assert.Equal(300, status.staminaBar.sizeDelta.x, 2);
	}

	[Fact]
	public void PlayerIsFrozenUntilStartTimeThenWalksToTheMouseFacingItsWayAndBrakes()
	{
		GameObject player = StartGame();
		Vector3 target = new Vector3(4, 0, 2);
		// After 0.5 s the player is still Frozen at the origin, but by 1.7 s it is moving and
		// facing +x; 2 s later it stands within 0.5 of the target, nearly at rest.
		Play(Mouse(target), "wait 0.5");
		Assert.Equal(State.Frozen, PlayerState);
		Assert.Equal(Vector3.zero, player.transform.position);
		Play("wait 1.2");
		Assert.Equal(State.Moving, PlayerState);
		Assert.Equal(1, player.transform.localScale.x);
		Assert.NotNull(GameObject.Find("FootPrint(Clone)"));
		Play("wait 2");
		Assert.InRange(Vector3.Distance(player.transform.position, target), 0, 0.5f);
		Assert.Equal(0, player.GetComponent<Rigidbody>().velocity.magnitude, 2);
		Play("release Escape", "wait 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DashPaysItsCostAtOnceAndClosesOnTheTarget()
	{
		GameObject player = StartGame();
		// The dash takes 0.2 stamina at once and plays a one-shot sound, and 0.5 s later the
		// player is Moving again near x = 5.
		Play("wait 1.2", Mouse(new Vector3(5, 0, 0)), "press Dash", "wait 0.1", "release Dash", "wait 0.02");
		Assert.Equal(State.Dashing, PlayerState);
		Assert.Equal(0.8f, player.GetComponent<Stamina>().stamina, 3);
		Assert.NotNull(GameObject.Find("One shot audio"));
		Play("wait 0.5");
		Assert.Equal(State.Moving, PlayerState);
		Assert.InRange(player.transform.position.x, 4.5f, 5.5f);
	}

	[Fact]
	public void PlantedSeedCostsStaminaAndGrowsIntoAGuardianThatExplodesOnTheDemon()
	{
		GameObject player = StartGame();
		Health demon = Get<Health>("Demon");
		Play("wait 1.2", "press Plant", "wait 0.1", "release Plant", "wait 0.1");
		Assert.Equal(State.Planting, PlayerState);
		// Planting costs nothing at the start; after 1 s the seed lies 0.4 units from the player
		// along x and stamina has fallen to 0.3 or less.
		Assert.Equal(1, player.GetComponent<Stamina>().stamina);
		Play("wait 1");
		Assert.Equal(0.4f, Math.Abs(GameObject.Find("FireSeed(Clone)").transform.position.x - player.transform.position.x), 2);
		Assert.InRange(player.GetComponent<Stamina>().stamina, 0, 0.3f);
		Play("wait 1");
		GameObject guardian = GameObject.Find("FireGuardian(Clone)");
		float distance = Vector3.Distance(guardian.transform.position, demon.transform.position);
		Play("wait 0.5");
		Assert.True(Vector3.Distance(guardian.transform.position, demon.transform.position) < distance - 1);
		Until(() => demon.health < 10, 3);
		// The guardian's explosion takes the demon from 10 health to 7 and shakes the camera.
		Assert.Equal(7, demon.health);
		// Unity overloads == so that a destroyed object equals null even though the reference is
		// not null, which is why Assert.Null is not used for destroyed objects.
		Assert.True(guardian == null);
		Assert.NotEqual(Levels.CameraPosition, Camera.main.transform.position);
	}

	[Fact]
	public void PlayerHitShakesTheCameraForAMoment()
	{
		Health health = StartGame().GetComponent<Health>();
		Until(() => health.health < 2, 3);
		Assert.NotEqual(Levels.CameraPosition, Camera.main.transform.position);
		Play("wait 0.2");
		Assert.Equal(Levels.CameraPosition, Camera.main.transform.position);
	}

	[Fact]
	public void PlayerDeathWithNoReviverFadesToGameOverAndReloadsTheLevel()
	{
		StartGame();
		// Without the reviver, death slows time to 0.33 and fades the screen, and the reload
		// brings time back to 1 and player health back to 2.
		UnityEngine.Object.Destroy(GameObject.Find("Reviver"));
		int loads = Engine.loads;
		Until(() => PlayerState == State.Dead, 20);
		Assert.Equal(0.33f, Time.timeScale);
		Play("wait 2");
		Assert.InRange(Alpha("FadeDisplay"), 0.1f, 0.5f);
		Until(() => Engine.loads > loads, 8);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Get<Health>("Player").health);
	}

	[Fact]
	public void ReviverSpiritRevivesTheDeadPlayer()
	{
		GameObject player = StartGame();
		// The reviver's spirit appears within 1 s of death and the player comes back Good,
		// invincible, in normal time and inside a SpiritRing.
		Until(() => PlayerState == State.Dead, 20);
		Until(() => GameObject.Find("ReviverSpirit(Clone)") != null, 1);
		Assert.Null(GameObject.Find("Reviver"));
		Until(() => PlayerState == State.Moving, 3);
		Assert.Equal("Good", player.tag);
		Assert.Equal(1, Time.timeScale);
		Assert.True(player.GetComponent<Health>().invincible);
		Assert.NotNull(GameObject.Find("SpiritRing(Clone)"));
	}

	[Fact]
	public void DemonChangesPhaseByHealthFractionAndAttacksTheNearestGood()
	{
		GameObject player = StartGame();
		GameObject demon = GameObject.Find("Demon");
		DemonBrain brain = demon.GetComponent<DemonBrain>();
		Transform fragment = demon.transform.GetChild(0);
		Quaternion turn = fragment.localRotation;
		// With 10 health, the demon is still Early at 5, goes Mid at 4.5 with the mid theme, a
		// scourge warning near the player, bolts and a wave warning, and is Late at 1.5.
		demon.Interact(new Health.HurtAction(5, Vector3.zero));
		Play("wait 1.1");
		Assert.Equal(DemonBrain.State.Early, brain.state);
		Assert.NotEqual(turn, fragment.localRotation);
		demon.Interact(new Health.HurtAction(0.5f, Vector3.zero));
		Play("wait 0.1");
		Assert.Equal(DemonBrain.State.Mid, brain.state);
		Assert.Same(brain.midTheme, brain.backgroundMusicSource.clip);
		Assert.InRange(Vector3.Distance(GameObject.Find("ScourgeWarning(Clone)").transform.position, player.transform.position), 0, 3);
		Until(() => UnityEngine.Object.FindObjectsOfType<BoltLogic>().Any(b => b.target == player), 2.5f);
		Until(() => GameObject.Find("WaveWarning(Clone)") != null, 8);
		Assert.True(demon.transform.localScale.x > 1.5f);
		Play("wait 1");
		demon.Interact(new Health.HurtAction(3, Vector3.zero));
		Play("wait 0.1");
		Assert.Equal(DemonBrain.State.Late, brain.state);
	}

	[Fact]
	public void BoltFliesToItsTargetHurtsItLeavesItsParticlesAndExpires()
	{
		Health health = StartGame().GetComponent<Health>();
		Until(() => UnityEngine.Object.FindObjectsOfType<BoltLogic>().Length > 0, 2);
		Play("wait 0.05");
		BoltLogic bolt = UnityEngine.Object.FindObjectsOfType<BoltLogic>()[0];
		// Bolts fly at 10 units a second; a bolt that hits is destroyed and leaves particles that
		// carry a DestroyTimer.
		Assert.Equal(10, bolt.GetComponent<Rigidbody>().velocity.magnitude, 1);
		Until(() => health.health < 2, 1);
		Assert.True(bolt == null);
		GameObject particles = GameObject.Find("Particles");
		Assert.NotNull(particles.GetComponent<Framework.Utility.DestroyTimer>());
		// A stray bolt aimed at the far Reviver expires on its own between 4.8 s and 5.1 s.
		GameObject stray = (GameObject)UnityEngine.Object.Instantiate(Get<DemonBrain>("Demon").bolt, new Vector3(-3, 0, -10), Quaternion.identity);
		stray.GetComponent<BoltLogic>().target = GameObject.Find("Reviver");
		Play("wait 4.8");
		Assert.True(stray != null);
		Assert.True(particles == null);
		Play("wait 0.3");
		Assert.True(stray == null);
	}

	[Fact]
	public void ScourgeWarningFadesInAndBecomesTheScourge()
	{
		StartGame();
		Play(Mouse(Spring));
		Until(() => GameObject.Find("ScourgeWarning(Clone)") != null, 11);
		GameObject warning = GameObject.Find("ScourgeWarning(Clone)");
		Material material = warning.GetComponent<Renderer>().material;
		// The warning fades in from alpha 0 to about 0.5 in 1 s, and by 2.1 s it is destroyed at
		// full alpha, with a Scourge in its place.
		Assert.InRange(material.color.a, 0, 0.05f);
		Play("wait 1");
		Assert.InRange(material.color.a, 0.4f, 0.6f);
		Play("wait 1.1");
		Assert.True(warning == null);
		Assert.Equal(1, material.color.a);
		Assert.NotNull(GameObject.Find("Scourge(Clone)"));
	}

	[Fact]
	public void DemonDeathLeavesItsCorpseMakesThePlayerInvincibleAndCompletesTheGame()
	{
		GameObject player = StartGame();
		// Ten damage kills the demon at once, and a guardian made afterwards is gone within 0.1 s.
		GameObject.Find("Demon").Interact(new Health.HurtAction(10, Vector3.zero));
		Play("wait 0.1");
		Assert.Null(GameObject.Find("Demon"));
		Assert.NotNull(GameObject.Find("DemonCorpse(Clone)"));
		Assert.True(player.GetComponent<Health>().invincible);
		GameObject seed = player.GetComponent<TwoButtonPlayerInput>().fireSeed;
		GameObject guardian = (GameObject)UnityEngine.Object.Instantiate(seed.GetComponent<Framework.Utility.TimedTransformation>().prefab, new Vector3(3, 0, 0), Quaternion.identity);
		Play("wait 0.1");
		Assert.True(guardian == null);
		Assert.Null(GameObject.Find("EndText"));
		// The end text appears about 4 s later over a partial fade, and Return reloads the level
		// with the demon back.
		Play("wait 4.1");
		Assert.Equal(1, Alpha("EndText"));
		Assert.InRange(Alpha("FadeDisplay"), 0.25f, 0.45f);
		int loads = Engine.loads;
		Play("press Return", "wait 0.1");
		Assert.Equal(loads + 1, Engine.loads);
		Assert.NotNull(GameObject.Find("Demon"));
	}
}
