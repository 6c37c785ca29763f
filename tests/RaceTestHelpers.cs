using CarPhy;
using UnityEngine;

// A race's cars on a square loop, for the cars' and the scene's race tests.
public static class RaceTestHelpers
{
	public const float TOP_SPEED = 40.0f;

	// Runs the effects, players, zones and tag objects each frame as the main loop and a race do.
	private class RaceDriver : MonoBehaviour
	{
		private void Update()
		{
			Singleton<EffectManager>.Instance().Update(Time.deltaTime);
			Singleton<PlayerManager>.Instance().Update(Time.deltaTime);
			Singleton<ZoneObjectManager>.Instance().Update(Time.deltaTime);
			Singleton<TagObjectManager>.Instance().Update(Time.deltaTime);
		}
	}

	// The driver, and the AI path: a square loop of that side, a point every 10 m, leaving the
	// origin along +z and turning right at each corner.
	public static void NewRace(float side)
	{
		new GameObject("RaceDriver").AddComponent<RaceDriver>();
		Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(0, 0, side), new Vector3(side, 0, side), new Vector3(side, 0, 0) };
		int points = (int)(side / 10);
		for (int c = 0; c < 4; ++c)
		{
			for (int i = 0; i < points; ++i)
				AISampleList.Instance().Add(Vector3.Lerp(corners[c], corners[(c + 1) % 4], (float)i / points));
		}
	}

	// Puts the car on the start line at x as a race mode does, then lets it go.
	public static CraftBase Place(Player player, CraftBase craft, float x)
	{
		player.SetPlayerCraft(craft);
		CarParam param = new CarParam();
		param.SetMaxSpeed(TOP_SPEED);
		craft.GetCarAi().SetCarParam(param);
		craft.SetPosition(new Vector3(x, 0, 0));
		craft.ResetDirection(Quaternion.identity);
		craft.GetCarAi().InitializeSample();
		craft.SetWaitForStart(false);
		return craft;
	}
}
