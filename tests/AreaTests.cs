using Framework;
using Framework.StatSystem;
using Project;
using Project.Actors.Player;
using UnityEngine;
using Xunit;

public class AreaTests
{
	[Fact]
	public void HealthHurtsAfterItsCooldownBleedsBelowAThirdDiesOnceAndRevivesInvincible()
	{
		Engine.Reset();
		GameObject o = new GameObject("Actor");
		// Kept inactive because AddComponent wakes components only on an active object;
		// SetActive(true) below wakes all of them once the fields are assigned.
		o.SetActive(false);
		Health health = o.AddComponent<Health>();
		health.maxHealth = new Stat(3);
		health.rigidbody = o.AddComponent<Rigidbody>();
		health.blood = Engine.Prefab("Blood");
		ScreenDamageEffect overlay = new GameObject("Overlay").AddComponent<ScreenDamageEffect>();
		health.damageEffectObject = overlay;
		int deaths = 0, revivals = 0;
		CoreBehaviour listener = o.AddComponent<CoreBehaviour>();
		listener.AddActionHandler<Health.DeadAction>(a => deaths += 1);
		listener.AddActionHandler<Health.RevivedAction>(a => revivals += 1);
		o.SetActive(true);
		// 2.5 of 3 leaves 0.5, and the assertions expect the second hit right after it to change
		// nothing.
		o.Interact(new Health.HurtAction(2.5f, new Vector3(50, 0, 0)));
		o.Interact(new Health.HurtAction(1, Vector3.zero));
		Assert.Equal(0.5f, health.health);
		Assert.Equal(0.5f, overlay.GetComponent<UnityEngine.UI.Image>().color.a);
		FrameworkTests.Run(0.1f);
		Assert.True(health.rigidbody.velocity.x > 0);
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		FrameworkTests.Run(1);
		// After a second this hit lands, and half a second later health is expected at 0 with
		// exactly one DeadAction.
		o.Interact(new Health.HurtAction(1, Vector3.zero));
		FrameworkTests.Run(0.5f);
		Assert.Equal(0, health.health);
		Assert.Equal(1, deaths);
		o.Interact(new Health.HealAction(2));
		Assert.Equal(1, revivals);
		Assert.Equal(0, overlay.factor);
		FrameworkTests.Run(1);
		// One second after the revival a hit still leaves 2, and five seconds later invincible is
		// expected to have ended.
		o.Interact(new Health.HurtAction(1, Vector3.zero));
		Assert.Equal(2, health.health);
		FrameworkTests.Run(5);
		Assert.False(health.invincible);
	}

	[Fact]
	public void FieldDamageHurtsAndPushesDamagerHurtsOnContactAndTheSpringHeals()
	{
		Engine.Reset();
		// Names user layer 8, which the spring later targets by the name "Good".
		Engine.SetLayer(8, "Good");
		GameObject target = new GameObject("Target");
		target.layer = 8;
		target.SetActive(false);
		Health health = target.AddComponent<Health>();
		health.maxHealth = new Stat(2);
		health.rigidbody = target.AddComponent<Rigidbody>();
		target.AddComponent<BoxCollider>();
		Stamina stamina = target.AddComponent<Stamina>();
		target.SetActive(true);
		GameObject field = new GameObject("Field");
		field.transform.position = new Vector3(0.5f, 0, 0);
		FieldDamage damage = field.AddComponent<FieldDamage>();
		damage.damageStrength = 0.5f;
		damage.range = 1;
		FrameworkTests.Run(0.05f);
		Assert.Equal(1.5f, health.health);
		Assert.True(health.rigidbody.velocity.x < 0);
		Object.Destroy(field);
		// Destroy takes effect at the end of a frame, so one more run is needed; the velocity is
		// then cleared so the field's push does not carry over.
		FrameworkTests.Run(0.05f);
		health.rigidbody.velocity = Vector3.zero;
		GameObject spikes = new GameObject("Spikes");
		spikes.transform.position = target.transform.position;
		spikes.AddComponent<BoxCollider>();
		spikes.AddComponent<Damager>().damageStrength = 0.25f;
		// The target's Rigidbody makes the overlapping boxes report contact on every physics step,
		// yet 1.1 seconds cost one 0.25 hit: 1.5 to 1.25.
		FrameworkTests.Run(1.1f);
		Assert.Equal(1.25f, health.health);
		Object.Destroy(spikes);
		target.Interact(new Stamina.UseStaminaAction(1));
		GameObject spring = new GameObject("Spring");
		spring.SetActive(false);
		FieldHealing healing = spring.AddComponent<FieldHealing>();
		healing.healStrength = 0.5f;
		healing.staminaStrength = 0.5f;
		healing.range = 2;
		healing.speed = 0.5f;
		healing.healingLayer = "Good";
		spring.SetActive(true);
		// One heal of 0.5 is expected in 0.55 seconds: 1.25 to 1.75.
		FrameworkTests.Run(0.55f);
		Assert.Equal(1.75f, health.health);
		Assert.Equal(0.6f, stamina.stamina, 3);
	}
}
