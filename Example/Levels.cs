// The example host's scenes, as Unity's scene files would hold them: level 0 the intro, level 1 the game.
using Assets.Project.Scripts.Display;
using Framework;
using Framework.Sharing;
using Framework.StatSystem;
using Framework.Utility;
using Project;
using Project.Actors;
using Project.Actors.Player;
using Project.Display;
using Project.Effects;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
	public const int Good = 8, Evil = 9;
	public static readonly Vector3 CameraPosition = new Vector3(0, 10, 0);

	public static void Register()
	{
		Engine.SetLayer(Good, "Good");
		Engine.SetLayer(Evil, "Evil");
		Engine.levels.Clear();
		Engine.levels.Add(Intro);
		Engine.levels.Add(Game);
	}

	private static void Intro()
	{
		IntroDisplay second = Display<IntroDisplay>("Intro2", 0);
		second.gameObject.SetActive(false);
		IntroDisplay first = Display<IntroDisplay>("Intro1", 0);
		foreach (IntroDisplay intro in new[] { first, second })
		{
			intro.duration = 3;
			intro.skippable = true;
		}
		first.next = second.gameObject;
	}

	private static void Game()
	{
		new GameObject("ServiceProvider").AddComponent<ServiceProvider>();

		GameObject camera = Make("Main Camera", CameraPosition, 0);
		camera.tag = "MainCamera";
		camera.transform.rotation = Quaternion.AngleAxis(90, Vector3.right);
		camera.AddComponent<Camera>().orthographicSize = 6;
		camera.AddComponent<CameraShake>();
		GameObject ground = Make("Ground", new Vector3(0, -5, 0), 0);
		ground.transform.localScale = new Vector3(40, 1, 40);
		ground.AddComponent<BoxCollider>();

		GameObject explosion = Prefab("Explosion", Good);
		ExplosionDamage explosionDamage = explosion.AddComponent<ExplosionDamage>();
		explosionDamage.damageStrength = 3;
		explosionDamage.range = 2.5f;
		Timed(explosion, 1);
		GameObject guardian = Prefab("FireGuardian", Good);
		guardian.AddComponent<BoxCollider>();
		guardian.AddComponent<HumanLegs>().moveSpeed = new Stat(4);
		guardian.AddComponent<Health>().corpse = explosion;
		guardian.AddComponent<FireGuardianBrain>().explosion = explosion;
		Particles(guardian);
		GameObject seed = Prefab("FireSeed", Good);
		seed.AddComponent<TimedTransformation>().prefab = guardian;
		GameObject spirit = Prefab("ReviverSpirit", Good);
		spirit.AddComponent<BoxCollider>();
		spirit.AddComponent<HumanLegs>().moveSpeed = new Stat(6);
		spirit.AddComponent<ReviverSpiritBrain>();
		Particles(spirit);
		GameObject bolt = Prefab("Bolt", Evil);
		bolt.transform.localScale = Vector3.one * 0.3f;
		bolt.AddComponent<BoxCollider>();
		bolt.AddComponent<BoltLogic>();
		Particles(bolt);
		GameObject scourge = Hazard("Scourge", 0.1f, 1, 3);
		GameObject wave = Hazard("Wave", 0.2f, 4, 1);
		GameObject fragment = Prefab("Fragment", 0);
		fragment.AddComponent<Spinner>();
		GameObject corpse = Prefab("DemonCorpse", 0);
		corpse.AddComponent<DemonDeadLogic>();

		ScreenDamageEffect overlay = new GameObject("DamageOverlay").AddComponent<ScreenDamageEffect>();
		GameObject player = Make("Player", Vector3.zero, Good);
		player.tag = "Good";
		player.AddComponent<BoxCollider>();
		player.AddComponent<HumanLegs>().moveSpeed = new Stat(3);
		Stamina stamina = player.AddComponent<Stamina>();
		stamina.staminaRegenRate = new Stat(0.25f);
		Health health = player.AddComponent<Health>();
		health.maxHealth = new Stat(2);
		health.rigidbody = player.GetComponent<Rigidbody>();
		health.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		health.damageEffectObject = overlay;
		health.blood = Timed(Prefab("Blood", 0), 3);
		health.hurtSound = Clip("Hurt");
		health.hurtSoundVolume = 1;
		GameObject visual = Make("Visual", Vector3.zero, Good);
		visual.transform.SetParent(player.transform);
		visual.AddComponent<Animator>();
		TwoButtonPlayerInput input = player.AddComponent<TwoButtonPlayerInput>();
		input.startTime = 1;
		input.inputCamera = camera.GetComponent<Camera>();
		input.fireSeed = seed;
		input.footPrints = Timed(Prefab("FootPrint", 0), 2);
		input.spiritRing = Timed(Prefab("SpiritRing", Good), 2);
		input.dashSound = Clip("Dash");

		GameObject demon = Make("Demon", new Vector3(0, 0, 6), Evil);
		demon.tag = "Evil";
		demon.AddComponent<BoxCollider>();
		Health demonHealth = demon.AddComponent<Health>();
		demonHealth.maxHealth = new Stat(10);
		demonHealth.corpse = corpse;
		AudioSource music = demon.AddComponent<AudioSource>();
		music.clip = Clip("EarlyTheme");
		DemonBrain brain = demon.AddComponent<DemonBrain>();
		brain.player = player;
		brain.earlyTarget = player;
		brain.bolt = bolt;
		brain.preScourge = Warning("ScourgeWarning", scourge);
		brain.preWave = Warning("WaveWarning", wave);
		brain.preWaveTime = 2;
		brain.midWaveSpawnRate = 8;
		brain.lateWaveSpawnRate = 5;
		brain.fragment = fragment;
		brain.fragmentCount = 4;
		brain.nextStageSound = Clip("NextStage");
		brain.midTheme = Clip("MidTheme");
		brain.midThemeVolume = 0.8f;
		brain.lateTheme = Clip("LateTheme");
		brain.lateThemeVolume = 1;
		brain.backgroundMusicSource = music;
		demon.AddComponent<Damager>();

		Make("Reviver", new Vector3(-3, 0, -3), Good).AddComponent<Reviver>().revivalObject = spirit;
		FieldHealing spring = Make("Spring", new Vector3(-5, 0, 0), 0).AddComponent<FieldHealing>();
		spring.healStrength = 0.5f;
		spring.staminaStrength = 0.5f;
		spring.range = 1.5f;
		spring.speed = 1;
		spring.healingLayer = "Good";

		StatusDisplay status = new GameObject("StatusDisplay").AddComponent<StatusDisplay>();
		status.playerHealth = health;
		status.playerStamina = stamina;
		status.healthBar = new GameObject("HealthBar").AddComponent<RectTransform>();
		status.staminaBar = new GameObject("StaminaBar").AddComponent<RectTransform>();
		Display<FadeDisplay>("FadeDisplay", 1).enterTimer = 1;
		Display<InstructionsDisplay>("Instructions", 1);
		TutorialDisplay plant = Display<TutorialDisplay>("PlantTutorial", 0);
		plant.requiredKey = TutorialDisplay.RequiredKey.Plant;
		plant.gameObject.SetActive(false);
		Display<TutorialDisplay>("DashTutorial", 0).next = plant.gameObject;
		Display<FadeImage>("EndText", 0);
	}

	private static GameObject Make(string name, Vector3 position, int layer)
	{
		GameObject o = new GameObject(name);
		o.transform.position = position;
		o.layer = layer;
		return o;
	}

	private static GameObject Prefab(string name, int layer)
	{
		GameObject o = Engine.Prefab(name);
		o.layer = layer;
		return o;
	}

	private static T Display<T>(string name, float alpha) where T : Component
	{
		T display = new GameObject(name).AddComponent<T>();
		display.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
		return display;
	}

	private static GameObject Timed(GameObject o, float time)
	{
		o.AddComponent<DestroyTimer>().time = time;
		return o;
	}

	private static void Particles(GameObject parent)
	{
		GameObject particles = Engine.Prefab("Particles");
		particles.layer = parent.layer;
		particles.AddComponent<ParticleSystem>();
		particles.transform.SetParent(parent.transform);
	}

	private static GameObject Hazard(string name, float damage, float range, float time)
	{
		FieldDamage field = Prefab(name, Evil).AddComponent<FieldDamage>();
		field.damageStrength = damage;
		field.range = range;
		return Timed(field.gameObject, time);
	}

	private static GameObject Warning(string name, GameObject hazard)
	{
		GameObject warning = Prefab(name, Evil);
		warning.AddComponent<FadeRenderer>();
		warning.AddComponent<TimedTransformation>().prefab = hazard;
		return warning;
	}

	private static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
