/*
 * Covers the weather scripts: the wind and the objects it drives, season changes, the tornado and
 * the timed weather spawner. Tests build objects by hand, set public fields and step Engine frames
 * or seconds. They then compare velocities, angles, material names, fog settings and object
 * counts. LevelControler places the level controller with a given season time and three lives,
 * after creating the Ship object it looks for; EffectObjectTests reuses it. Mats supplies eight
 * materials named name0 to name7.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectWeatherTests : Play
{
	// The level's "Level-Controler" as the editor sets it up, with the ship it looks for.
	internal static LevelControler LevelControler(float seasonChangeTime)
	{
		// Created before the controller so that it exists when the controller looks it up by name.
		new GameObject("Ship");
		return PlaceLevelControler(lc => { lc.SeasonChangeTime = seasonChangeTime; lc.CurrentLife = 3; });
	}

	static Material[] Mats(string name) { return Enumerable.Range(0, 8).Select(i => new Material { name = name + i }).ToArray(); }

	[Fact]
	public void WindBlowsTowardItsTargetAndPushesPointsAndSpinsItsObjects()
	{
		var wind = new GameObject("Wind").AddComponent<Wind>();
		wind.transform.position = new Vector3(50, 0, 50);
		wind.MaxWindSpeed = 4; wind.WindChangeFrequency = 0.5f; wind.WindStopMaxFrequency = 2;
		// The target sits 2 units ahead on local z, so the wind's direction should equal its own
		// forward.
		Engine.Child(wind.gameObject, "WindTarget").AddComponent<WindTarget>().transform.localPosition = new Vector3(0, 0, 2);
		var tree = new GameObject("Tree").AddComponent<Rigidbody>();
		tree.useGravity = false;
		// Half strength: each frame the tree should gain WindDir × WindSpeed × 0.5 × 0.02 of
		// velocity.
		Engine.Child(tree.gameObject, "Blow").AddComponent<WindObject>().WindStrengthAdj = 0.5f;
		var vane = new GameObject("Vane").AddComponent<WindObjectPointinDirection>();
		vane.wind = wind.gameObject;
		var fan = new GameObject("Fan").AddComponent<WindObjectSpinAtSpeed>();
		fan.wind = wind.gameObject; fan.SpeedAdjustment = 2;
		Engine.Seconds(1.5f);
		// Read one frame before the checks, so the checks compare exactly one frame's change.
		Vector3 v = tree.velocity; float z = fan.transform.eulerAngles.z;
		Engine.Frame();
		Vector3 dir = wind.transform.forward;
		Assert.True(wind.WindSpeed > 0.1f);
		Assert.True((wind.WindDir - dir).magnitude < 1e-3f, "wind blows toward its target");
		Assert.True((vane.transform.forward - dir).magnitude < 1e-3f, "the vane points with the wind");
		Assert.True((tree.velocity - v - dir * wind.WindSpeed * 0.5f * 0.02f).magnitude < 1e-4f, "the tree is pushed with the wind");
		// The fan turns WindSpeed × SpeedAdjustment degrees each frame, wrapped into 0 to 360; for
		// example, a speed of 3 adds 6°.
		Assert.Equal((z + wind.WindSpeed * 2) % 360, fan.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void SeasonsChangeTreeMaterialsFogCloudsAndSeasonalObjects()
	{
		// A one-second season time puts season 1 in place by 1.1 s.
		var lc = LevelControler(1);
		var tree = new GameObject("Oak");
		tree.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		var hw = tree.AddComponent<SeasonMaterialsHardWoodTree>();
		hw.SeasonMaterials1 = Mats("Leaves"); hw.SeasonMaterials2 = Mats("Bark");
		tree.AddComponent<SeasonMaterials>();
		var snow = new GameObject("Snow");
		var act = new GameObject("SnowSwitch").AddComponent<SeasonObjectActivate>();
		// Snow shows only in seasons 1 and 2, so it is off at the start and on after the first
		// change.
		act.ObjectToActivate = snow; act.SeasonNumber = new[] { 1, 2 };
		var fog = new GameObject("Fog").AddComponent<SeasonFogSettings>();
		fog.FogColor = new[] { Color.white, Color.blue, Color.red, Color.red, Color.red, Color.red, Color.red, Color.red };
		// All three settings share one array, 0, 10, …, 70, indexed by season. Season 0 gives a
		// fog end of 0, and season 1 gives a fog start of 10.
		fog.FogStartDist = fog.EndFogDist = fog.FogDensity = Enumerable.Range(0, 8).Select(i => i * 10f).ToArray();
		var cloud = new GameObject("Cloud").AddComponent<Projector>();
		cloud.material = new Material();
		// At the first frame the cloud's shadow texture is expected to be one of these two.
		cloud.gameObject.AddComponent<CloudShadow>().CloudShadowTexture = new[] { new Texture { name = "Cloud1" }, new Texture { name = "Cloud2" } };
		Engine.Frame();
		Assert.Equal(new[] { "Leaves0", "Bark0" }, tree.renderer.materials.Select(m => m.name));
		Assert.False(snow.active);
		Assert.Equal(0, RenderSettings.fogEndDistance);
		Assert.StartsWith("Cloud", cloud.material.textures["_ShadowTex"].name);
		Engine.Seconds(1.1f);
		Assert.Equal(1, lc.Season);
		Assert.Equal(new[] { "Leaves1", "Bark1" }, tree.renderer.materials.Select(m => m.name));
		Assert.True(snow.active);
		Assert.Equal(Color.blue, RenderSettings.fogColor);
		Assert.Equal(10, RenderSettings.fogStartDistance);
		// A paused frame hides the seasonal object, and an unpaused one shows it again.
		Time.timeScale = 0;
		Engine.Frame();
		Assert.False(snow.active);
		Time.timeScale = 1;
		Engine.Frame();
		Assert.True(snow.active);
	}

	[Fact]
	public void TornadoDropsWandersTossesCowsSpinsTheShipAndDiesAfterItsLife()
	{
		var t = new GameObject("Tornado");
		var mv = t.AddComponent<TornadoMove>();
		mv.TopLeft = new Vector3(-20, 0, -20); mv.BottomRight = new Vector3(20, 0, 20);
		// Equal bounds fix the life at 4 s. DropPerFrame 0.5 takes the tornado from height 20 to
		// 19.5 on the first frame and to 0 after 40 frames.
		mv.MinTimeToLive = mv.MaxTimeToLive = 4; mv.DropPerFrame = 0.5f; mv.ParticalSystem = t;
		var dust = Engine.Child(t, "Dust").AddComponent<ParticleEmitter>();
		t.AddComponent<TornadoTosser>().ThrowableTag = new[] { "Cow" };
		// The SpaceShip tag is what the tornado's reach applies to. The ship starts 2 units away
		// with its spin disabled.
		var ship = new GameObject("Ship") { tag = "SpaceShip" };
		ship.transform.position = new Vector3(0, 1, -2);
		var spin = ship.AddComponent<ObjectSpin>();
		spin.enabled = false; spin.yRotation = true; spin.SteadySpinSpeed = 90;
		var cow = new GameObject("Cow") { tag = "Cow" }.AddComponent<Rigidbody>();
		// At the first frame the tornado is still up and the cow's velocity is zero. It is tossed
		// only once the tornado has landed.
		cow.useGravity = false; cow.transform.position = new Vector3(2, 0, 0);
		Engine.Frame();
		Assert.Equal(19.5f, t.transform.position.y);
		Assert.False(dust.emit);
		Assert.False(spin.enabled);
		Assert.Equal(Vector3.zero, cow.velocity);
		Engine.Seconds(1);
		Assert.Equal(0, t.transform.position.y, 3);
		Assert.True(t.transform.position.magnitude > 0.5f, "it wanders");
		Assert.True(dust.emit);
		Assert.True(cow.velocity.y > 0, "the cow is tossed up");
		Assert.True(spin.enabled);
		Assert.NotEqual(0, ship.transform.eulerAngles.y);
		// 50 units away, the ship's spin is switched off again on the next frame.
		ship.transform.position = new Vector3(0, 0, 50);
		Engine.Frame();
		Assert.False(spin.enabled);
		// Over 5 s have passed in all, which is past the 4 s life.
		Engine.Seconds(3.1f);
		Assert.True(!t, "gone after its life");
	}

	[Fact]
	public void WeatherSpawnsAtStartupWhereToldThenOnItsTimerUpToItsLimits()
	{
		var cloud = Engine.Prefab("Cloud");
		cloud.tag = "Cloud";
		cloud.AddComponent<AudioSource>(); cloud.AddComponent<WayPointFollow>();
		var rain = (GameObject)Object.Instantiate(cloud);
		// The rain template hangs under a prefab. The empty tag search at the first frame shows
		// that it is not counted as a live Rain object.
		rain.name = "Rain"; rain.tag = "Rain"; rain.transform.parent = Engine.Prefab("Prefabs").transform;
		var path = new GameObject("CloudPath");
		path.transform.position = new Vector3(0, 30, 0);
		path.AddComponent<WayPointSystem>().WayPoints = new[] { new GameObject("P1"), new GameObject("P2") };
		var sp = new GameObject("WeatherSpawner").AddComponent<WeatherObjectSpawner>();
		sp.WeatherObject = new[] { cloud, rain }; sp.SpawnPoints = new[] { path };
		// Entry 0, the cloud, gets one copy at startup and none on the timer. Entry 1, the rain,
		// gets none at startup and then one per second, up to two.
		sp.NumToSpawn = new[] { 0, 2 }; sp.SpawnAtStartup = new[] { true, false }; sp.AtOneTime = new[] { 1, 0 };
		sp.RndSpawnTime = new[] { false, false }; sp.SpawnTime = new[] { 1f, 1f }; sp.MaxTimeOnRnd = new[] { 0f, 0f };
		Engine.Frame();
		var clouds = GameObject.FindGameObjectsWithTag("Cloud");
		Assert.Single(clouds);
		// The startup cloud is handed the spawn point's waypoint system.
		Assert.Equal(path, clouds[0].GetComponent<WayPointFollow>().WayPointSystemCurrent);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Rain"));
		Engine.Seconds(1.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Rain"));
		// Three more seconds would allow more spawns at one per second, but the count stops at
		// NumToSpawn's 2.
		Engine.Seconds(3);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Rain").Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("Cloud"));
	}
}
