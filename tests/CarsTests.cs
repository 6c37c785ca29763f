using System;
using CarPhy;
using UnityEngine;
using Xunit;

// Cars and players: the host car's throttle and steering, the AI on its path, the race places and
// the gravity-steering and vibration switches, through the crafts and managers of a race.
public class CarsTests : IDisposable
{
	private const float TOP_SPEED = RaceTestHelpers.TOP_SPEED;
	private const int CAR_ID = 12001;

	private readonly string mDataPath;

	// A square loop of 200 m sides.
	public CarsTests()
	{
		mDataPath = TestGame.Begin();
		RaceTestHelpers.NewRace(200);
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	private static CraftBase HostCar()
	{
		return RaceTestHelpers.Place(Singleton<PlayerManager>.Instance().CreateHostPlayer(), TraceHostPlayerPlayerCraft.CreateObj(CAR_ID, false), 0);
	}

	private static CraftBase AiCar(float x, float speedPercent)
	{
		CraftBase craft = RaceTestHelpers.Place(Singleton<PlayerManager>.Instance().CreateAiPlayer(), TraceAIPlayerCraft.CreateObj(CAR_ID, false), x);
		((TraceAIController)craft.GetController()).mBanlanceSpeedPercent = speedPercent;
		return craft;
	}

	[Fact]
	public void HostCarAtFullThrottleGainsSpeedUpToItsMaximumAndMovesForward()
	{
		CraftBase car = HostCar();
		EngineHost.RunFrames(30);
		float early = car.GetCurSpeed();
		Assert.InRange(early, 1, TOP_SPEED - 1);
		EngineHost.RunFrames(300);
		Assert.Equal(TOP_SPEED, car.GetCurSpeed(), 3);
		Assert.Equal(TOP_SPEED * TraceHostPlayerPlayerCraft.SPEED_FACTOR, car.GetCurShowSpeed(), 3);
		Assert.True(car.GetPosition().z > 50);
		Assert.Equal(0, car.GetPosition().x, 3);
	}

	[Fact]
	public void TouchSteersTheHostCarOnlyWhileGravitySteeringIsOff()
	{
		CraftBase car = HostCar();
		EngineHost.RunFrames(60);
		// Gravity steering on: the phone lies flat, and a finger on the right half does nothing.
		GravityManager.Instance().SetGravity(true);
		EngineHost.Tap(1000, 360);
		EngineHost.RunFrames(5);
		Assert.Equal(0, car.GetPosition().x, 3);
		GravityManager.Instance().SetGravity(false);
		EngineHost.Tap(1000, 360);
		EngineHost.RunFrames(5);
		Assert.True((car.GetRotation() * new Vector3(0, 0, 1)).x > 0.01f);
		Assert.True(car.GetPosition().x > 0);
	}

	[Fact]
	public void AiCarFollowsItsPathRoundTheLap()
	{
		CraftBase car = AiCar(0, 0.75f);
		float widest = 0;
		for (int i = 0; i < 240; ++i)
		{
			EngineHost.RunFrames(10);
			widest = Math.Max(widest, Math.Abs(car.GetCarAi().GetOffset().z));
		}
		// 40 s at 30 m/s, round the 800 m loop and half way again, never far off the line.
		Assert.InRange(car.GetCarAi().GetRunDistance(), 1100, 1200);
		Assert.InRange(widest, 0, 8);
	}

	// Behind the host an AI car runs at its share of top speed times the level's behind factor.
	[Fact]
	public void AiCarBehindTheHostRunsAtItsShareTimesTheBehindFactor()
	{
		CraftBase host = HostCar();
		host.SetPosition(new Vector3(0, 0, 190));
		host.GetCarAi().InitializeSample();
		host.SetWaitForStart(true);
		CraftBase ai = AiCar(3, 0.9f);
		((TraceAIController)ai.GetController()).SetBehindPercent(1.1f);
		EngineHost.RunFrames(300);
		Assert.Equal(TOP_SPEED * 0.99f, ai.GetCurSpeed(), 3);
	}

	// Two cars that touch are pushed apart and drive on.
	[Fact]
	public void CarsThatTouchArePushedApartAndDriveOn()
	{
		CraftBase left = AiCar(0, 1);
		CraftBase right = AiCar(0.5f, 1);
		right.GetCarAi().SetAIOffset(2);
		EngineHost.RunFrames(180);
		Assert.Equal(TOP_SPEED, left.GetCurSpeed(), 3);
		Assert.Equal(TOP_SPEED, right.GetCurSpeed(), 3);
	}

	// A coin on the road: the host's car that drives through it takes it, and the race page counts it.
	[Fact]
	public void CoinTakenByTheHostCarCountsOnTheRacePage()
	{
		CraftBase car = HostCar();
		ObjectLoader.LoadGameObject("Effect/Prop/Coin/Money").transform.position = new Vector3(0, 0, 20);
		EngineHost.RunFrames(120);
		Assert.Equal(10, car.GetPlayer().GetMoney());
		Assert.Equal(10, ((UipInRace)Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace))).mRaceDataPad.GetGold());
	}

	[Fact]
	public void RacePlacesOrderThePlayersByDistanceRunWithFinishersFirst()
	{
		CraftBase host = HostCar();
		CraftBase slow = AiCar(3, 0.5f);
		CraftBase fast = AiCar(-3, 1);
		host.SetWaitForStart(true);
		EngineHost.RunFrames(180);
		Assert.Equal(new Player[] { fast.GetPlayer(), slow.GetPlayer(), host.GetPlayer() }, Singleton<PlayerRankManager>.Instance().GetRankEnablePlayerList());
		Assert.Equal(3, Singleton<PlayerRankManager>.Instance().GetHostPlayerRank());
		Singleton<PlayerRankManager>.Instance().AddFinishPlayer(host.GetPlayer());
		Assert.Equal(1, Singleton<PlayerRankManager>.Instance().GetHostPlayerRank());
	}
}
