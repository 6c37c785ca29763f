using System;
using CarPhy;
using UnityEngine;
using Xunit;

// Scene effects on a race's cars: life-time effects, zones and obstacle cars, through the crafts
// of a race on a square loop.
public class SceneRaceTests : IDisposable
{
	private const float TOP_SPEED = RaceTestHelpers.TOP_SPEED;

	private readonly string mDataPath;

	public SceneRaceTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	// A host car on the line leaving the origin along +z at full throttle, x to the side, on a
	// square loop of 400 m sides.
	private static CraftBase NewRace(float x)
	{
		ObjectLoader.Initialize();
		// A scene begins: its sound object is made.
		Singleton<SoundManager>.Instance().OnChangeSceneListener();
		RaceTestHelpers.NewRace(400);
		CraftBase craft = RaceTestHelpers.Place(Singleton<PlayerManager>.Instance().CreateHostPlayer(), TraceHostPlayerPlayerCraft.CreateObj(1, false), x);
		((TraceHostPlayerController)craft.GetController()).mBanlanceSpeedPercent = 1;
		return craft;
	}

	// A trigger box across the road from z0 to z1.
	private static void Zone(ZoneType type, float z0, float z1)
	{
		GameObject go = new GameObject("Zone" + type);
		go.transform.position = new Vector3(0, 0, (z0 + z1) / 2);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(30, 10, z1 - z0);
		go.AddComponent<ZoneObjectBehaviour>().mTemplate.mType = type;
	}

	private static void RunUntilZ(CraftBase car, float z)
	{
		for (int i = 0; i < 3000 && car.GetPosition().z < z; ++i)
			EngineHost.RunFrames(1);
	}

	[Fact]
	public void LifeTimeEffectOfABoostIsDeletedWhenItsTimeIsUp()
	{
		CraftBase car = NewRace(0);
		EngineHost.RunFrames(10);
		car.GetCarAi().SpeedUp();
		Effect effect = Singleton<EffectManager>.Instance().GetEffect(1);
		Assert.NotNull(effect);
		Transform node = car.GetCarNode().Find("speedUp(Clone)");
		Assert.NotNull(node);
		EngineHost.RunFrames((int)(car.GetCarAi().GetSpeedUpTime(ESPEEDUP_TYPE.NORMAL) * 60) - 5);
		Assert.Same(effect, Singleton<EffectManager>.Instance().GetEffect(1));
		EngineHost.RunFrames(10);
		Assert.Null(Singleton<EffectManager>.Instance().GetEffect(1));
		Assert.True(node == null);
	}

	[Fact]
	public void AccelerateOnceZoneGivesTheCarThatEntersOneBoost()
	{
		CraftBase car = NewRace(0);
		Zone(ZoneType.AccelerateOnce, 20, 300);
		EngineHost.RunFrames(30);
		Assert.False(car.GetCarAi().IsSpeedUp());
		RunUntilZ(car, 25);
		Assert.True(car.GetCarAi().IsSpeedUp());
		// The 2 s scene boost runs out while the car is still in the zone.
		EngineHost.RunFrames(150);
		Assert.True(car.GetPosition().z < 300);
		Assert.False(car.GetCarAi().IsSpeedUp());
	}

	[Fact]
	public void AcceleratePersistZoneKeepsBoostingUntilTheCarLeaves()
	{
		CraftBase car = NewRace(0);
		Zone(ZoneType.AcceleratePersist, 20, 300);
		RunUntilZ(car, 25);
		EngineHost.RunFrames(180);
		Assert.True(car.GetPosition().z < 300);
		Assert.True(car.GetCarAi().IsSpeedUp());
		Assert.True(car.GetCurSpeed() > TOP_SPEED);
		RunUntilZ(car, 310);
		EngineHost.RunFrames(150);
		Assert.False(car.GetCarAi().IsSpeedUp());
	}

	[Fact]
	public void ResetZonePutsTheCarThatEntersBackOnTheLineAndLetsItGoWhenItLeaves()
	{
		CraftBase car = NewRace(12);
		Zone(ZoneType.ResetImme, 50, 60);
		RunUntilZ(car, 45);
		Assert.Equal(12, car.GetPosition().x, 3);
		float speed = car.GetCurSpeed();
		EngineHost.RunFrames(30);
		Assert.Equal(0, car.GetPosition().x, 3);
		Assert.True(car.GetCurSpeed() < speed);
		RunUntilZ(car, 70);
		Assert.Equal(0, car.GetPosition().x, 3);
	}

	[Fact]
	public void HinderHitByTheHostCarSlowsItAndIsKnockedAway()
	{
		CraftBase car = NewRace(0);
		GameObject go = ObjectLoader.LoadGameObject("PingMinChe/14001");
		go.transform.position = new Vector3(0, 0, 80);
		HinderObject hinder = new HinderObject(go.transform, 1);
		HinderBehaviour behaviour = go.GetComponent<HinderBehaviour>();
		float before = 0;
		for (int i = 0; i < 600 && behaviour.IsAlive(); ++i)
		{
			before = car.GetCurSpeed();
			EngineHost.RunFrames(1);
		}
		Assert.False(behaviour.IsAlive());
		Assert.True(car.GetCurSpeed() < before * 0.6f);
		Assert.Equal(10, car.GetPlayer().GetBaseScore());
		EngineHost.RunFrames(70);
		Assert.True(hinder.RealDead());
		Assert.False(go.activeSelf);
	}
}
