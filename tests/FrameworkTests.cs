/*
 * Tests framework pieces one at a time, with each test building its objects from scratch: action
 * dispatch between components, the service locator with camera shake, stat modifiers, attributes
 * with timed effects, timers, file storage and stamina. Parallel runs are turned off because every
 * test drives the shared Engine clock. xUnit makes a new instance for each test, so the
 * constructor's Engine.Reset runs before each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Framework.Classes.Experiments;
using Framework;
using Framework.InteractionSystem;
using Framework.Sharing;
using Framework.StatSystem;
using Framework.Utility;
using Project.Actors.Player;
using Project.Effects;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests
{
	public FrameworkTests()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Advances time in fixed 1/60 s frames, rounding the seconds to whole frames, so Run(0.1f)
	/// plays 6 frames and Run(0.9f) plays 54.
	/// </summary>
	internal static void Run(float seconds)
	{
		for (int n = (int)Math.Round(seconds * 60); n > 0; n -= 1)
		{
			Engine.Frame(1f / 60);
		}
	}

	[Fact]
	public void InteractReachesEveryHandlerOnTheObjectAndItsNeighbours()
	{
		GameObject o = new GameObject("Actor");
		Stamina stamina = o.AddComponent<Stamina>();
		CoreBehaviour other = o.AddComponent<CoreBehaviour>();
		List<string> seen = new List<string>();
		other.AddActionHandler<Stamina.UseStaminaAction>(a => seen.Add("other"));
		other.AddActionHandler<OtherAction>(a => seen.Add("wrong type"));
		// Interacting through the object and then through one of its components both reach Stamina
		// and the "other" handler, so stamina drains from 1 to 0.75 and then to 0.5, while the
		// OtherAction handler never fires.
		o.Interact(new Stamina.UseStaminaAction(0.25f));
		Assert.Equal(0.75f, stamina.stamina);
		other.Interact(new Stamina.UseStaminaAction(0.25f));
		Assert.Equal(0.5f, stamina.stamina);
		Assert.Equal(new[] { "other", "other" }, seen);
		Assert.Null(o.transform.FindChildRecursively("Missing"));
	}

	private class OtherAction : CoreAction { }

	[Fact]
	public void AnnouncementShakesTheCameraOnlyOnceAMediatorIsProvided()
	{
		ServiceLocator<ActionMediator, NullActionMediator>.Provide(null);
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		// The console is restored before the assertion on the log, so a failing check cannot leave
		// the output redirected.
		Console.SetOut(log);
		Assert.IsType<NullActionMediator>(ServiceLocator<ActionMediator, NullActionMediator>.Get());
		Console.SetOut(output);
		Assert.Contains("No service provider in scene", log.ToString());

		new GameObject("Provider").AddComponent<ServiceProvider>();
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		camera.AddComponent<CameraShake>();
		GameObject destroyed = new GameObject("Gone");
		CoreBehaviour gone = destroyed.AddComponent<CoreBehaviour>();
		// This handler throws if it runs, so the shake below only passes if destroying its owner
		// and playing frames unregisters it.
		gone.AddGlobalActionHandler<CameraShake.ShakeAction>(gone, a => throw new InvalidOperationException());
		UnityEngine.Object.Destroy(destroyed);
		Run(0.1f);
		// Within 0.1 s the camera has moved off its rest position, and 0.6 s after the
		// announcement it is back at exactly (0, 10, 0).
		camera.GetComponent<CameraShake>().Announce(new CameraShake.ShakeAction(1, 0.5f, 1));
		Run(0.1f);
		Assert.NotEqual(0, camera.transform.position.x);
		Run(0.5f);
		Assert.Equal(new Vector3(0, 10, 0), camera.transform.position);
	}

	[Fact]
	public void StatAppliesSuperstatModifiersFirstAndRemovesByInstanceOrTypeAndStrength()
	{
		Stat stat = new Stat("Speed", 10);
		ShiftModifier shift = new ShiftModifier(2);
		stat.AddModifier(shift);
		stat.AddModifier(new ScaleModifier(1.5f));
		// 17 = 10 × 1.5 + 2.
		Assert.Equal(17, stat.GetValue());
		Stat super = new Stat(0);
		ShiftModifier inherited = new ShiftModifier(1);
		super.AddModifier(inherited);
		stat.SetSuperstat(super);
		// The superstat's modifiers come first in the list, and the inherited +1 lifts 17 to 18.
		Assert.Same(inherited, stat.GetModifiers()[0]);
		Assert.Equal(18, stat.GetValue());
		// Removal by type needs a matching strength, so 2 removes nothing, while 1.5 and the shift
		// instance do, which leaves 10 + 1 = 11.
		stat.RemoveModifier<ScaleModifier>(2);
		Assert.Equal(18, stat.GetValue());
		stat.RemoveModifier<ScaleModifier>(1.5f);
		stat.RemoveModifier(shift);
		Assert.Equal(11, (int)stat);
		Assert.Throws<ArgumentException>(() => stat.SetSuperstat(stat));
		NullStat fixedStat = new NullStat(3);
		fixedStat.AddModifier(shift);
		Assert.Equal(3, fixedStat.GetValue());
	}

	[Fact]
	public void AttributesTakeModifiersAndTimedEffectsAndExposeThemselvesAtStart()
	{
		GameObject o = new GameObject("Actor");
		Attributes attributes = o.AddComponent<Attributes>();
		CoreBehaviour neighbour = o.AddComponent<CoreBehaviour>();
		Attributes exposed = null;
		neighbour.AddActionHandler<ExposeAttributes>(a => exposed = a.GetAttributes());
		// WalkSpeed goes from 1 to 3 with +2, and Example goes from 5 to 10 with ×2; the 1 s
		// effect still holds at 0.5 s and is gone by 1.1 s.
		o.Interact(new SendModifier(StatType.WalkSpeed, new ShiftModifier(2)));
		Assert.Equal(3, attributes.GetStat(StatType.WalkSpeed).GetValue());
		StatModifiers modifiers = new StatModifiers();
		modifiers.Add(StatType.Example, new ScaleModifier(2));
		o.Interact(new ApplyStatEffect(new StatEffect(modifiers, 1)));
		Assert.Equal(10, attributes.GetStat(StatType.Example).GetValue());
		Run(0.5f);
		// exposed is only set after frames have run, when the component announces itself to its
		// neighbours.
		Assert.Same(attributes, exposed);
		Assert.Equal(10, attributes.GetStat(StatType.Example).GetValue());
		Run(0.6f);
		Assert.Equal(5, attributes.GetStat(StatType.Example).GetValue());
		Assert.Throws<KeyNotFoundException>(() => o.Interact(new SendModifier(new StatType.Id(), new ShiftModifier(1))));
	}

	[Fact]
	public void TimerCountsCompletesAndResetsAndIdConverts()
	{
		UnityTimer timer = new UnityTimer(0.5f, false);
		// Each Advance adds the 0.3 s frame time, so 0.3 stays short of 0.5 and 0.6 completes the
		// timer.
		Engine.Frame(0.3f);
		timer.Advance();
		Assert.False(timer.IsComplete());
		timer.Advance();
		Assert.True(timer.IsComplete());
		timer.Reset();
		Assert.Equal(0, timer.GetCurrent());
		Assert.False(timer.IsComplete());
		// A true second argument makes the timer complete from the start.
		Assert.True(new UnityTimer(1, true).IsComplete());
		Assert.Equal(7, (int)(Id)7);
	}

	[Fact]
	public void FileWritesAnObjectAndReadsItBack()
	{
		Directory.CreateDirectory(UnityFile.GetPath());
		UnityFile file = new UnityFile("tests");
		file.Write(new List<string> { "a", "b" });
		Assert.True(file.Exists());
		Assert.Equal(new List<string> { "a", "b" }, file.Read<List<string>>());
		Assert.Throws<FileNotFoundException>(() => new UnityFile("missing").Read<string>());
	}

	[Fact]
	public void StaminaIsUsedRecoveredRegeneratedStepwiseAndClamped()
	{
		GameObject o = new GameObject("Actor");
		Stamina stamina = o.AddComponent<Stamina>();
		// Stamina regenerates in steps after a delay: it is still 0.5 at 0.9 s and 0.6 at 1.1 s,
		// and afterwards recovery and use clamp it to 1 and 0.
		o.Interact(new Stamina.UseStaminaAction(0.5f));
		Run(0.9f);
		Assert.Equal(0.5f, stamina.stamina);
		Run(0.2f);
		Assert.Equal(0.6f, stamina.stamina, 3);
		o.Interact(new Stamina.RecoverStaminaAction(2));
		Run(0.1f);
		Assert.Equal(1, stamina.stamina);
		o.Interact(new Stamina.UseStaminaAction(3));
		Run(0.1f);
		Assert.Equal(0, stamina.stamina);
	}
}
