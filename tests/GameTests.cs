/*
 * Runs the example level through Game.Step as xUnit facts, then checks the printed screen fields,
 * the scene and the game controller's state. xUnit creates a new instance for each test, and the
 * constructor's Game.Begin rebuilds level 0. Each fact therefore starts from a fresh ship at the
 * origin and the start tube, replays input strings, and compares the results against the numbers
 * that scene produces. Log redirects standard error, where Debug.Log writes, to read what the game
 * logged during a step.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's state is static: the tests stay in one class, run one at a time.
public class GameTests
{
	GameController gc;

	public GameTests()
	{
		Game.Begin();
		gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	static Transform Ship { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
	static string[] Step(string step) { return Game.Step(step).Split(" | "); }
	static string Log(string step)
	{
		StringWriter log = new StringWriter();
		Console.SetError(log);
		Game.Step(step);
		return log.ToString();
	}

	[Fact]
	public void SteerRollsAndFliesForward()
	{
		Game.Step("right 10");
		Game.Step("left 5");
		Assert.Equal(20, Ship.eulerAngles.z, 2);
		// Fifteen frames at speed 0.5 bring the ship to z 7.5.
		Assert.Equal(7.5f, Ship.position.z, 3);
	}

	[Fact]
	public void CamerasFollowTheShip()
	{
		for (int i = 0; i < 3; i++)
		{
			string[] screen = Step("1");
			// After every frame, the camera is expected 10 behind the ship on z and the rig
			// exactly on the ship.
			Assert.Equal("camera " + (Ship.position - new Vector3(0, 0, 10)), screen[2]);
			Assert.Equal("rig " + Ship.position, screen[3]);
		}
	}

	[Fact]
	public void TubesSpawnAtTheEndAndGoOnceLeft()
	{
		Game.Step("right 30");
		Game.Step("12");
		GameObject[] tubes = Engine.scene.FindAll(o => o.GetComponent<SelfDestruct>() != null).ToArray();
		// Expects five tubes 20 apart ahead of the start, each rolled by a multiple of 20 degrees,
		// with partsInLevel raised to maxParts.
		Assert.Equal(new float[] { 20, 40, 60, 80, 100 }, tubes.Select(t => t.transform.position.z));
		Assert.All(tubes, t => Assert.Equal(0, t.transform.eulerAngles.z % 20, 3));
		Assert.Equal(5, gc.partsInLevel);
	}

	[Fact]
	public void PickupAppearsAheadAndRaisesTheMultiplier()
	{
		// Every pool holds only the empty tube, so no obstacle can end the run before the pickup
		// appears.
		gc.tubes1 = gc.tubes2 = gc.tubes3 = new GameObject[] { gc.tubes1[0] };
		Game.Step("right 30");
		Game.Step("220");
		Assert.Null(GameObject.FindGameObjectWithTag("Multiplier"));
		Game.Step("1");
		Assert.Equal(Ship.position.z + 30, GameObject.FindGameObjectWithTag("Multiplier").transform.position.z, 3);
		Assert.Equal("X2", Step("60")[6]);
		Assert.Null(GameObject.FindGameObjectWithTag("Multiplier"));
	}

	[Fact]
	public void LaserCostsALevelAndARockKillsThroughTheOtherColliderAboveOne()
	{
		string[] screen = Step("20");
		// Flying straight, the wing at x -2 passes the start tube's laser at x -2, z 8 within
		// these 20 frames.
		Assert.Equal(new[] { "Health 0.48799998", "X1", "HEALTH 0.99" }, new[] { screen[4], screen[6], screen[13] });
		screen = Step("10");
		Assert.Equal(new[] { "ship destroyed", "Health 1.084", "Press 'R' to restart" }, new[] { screen[1], screen[4], screen[7] });
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void MainColliderDiesOnARockAtOnce()
	{
		Game.Step("right 10");
		Assert.Equal(new[] { "ship destroyed", "Health 0" }, Step("30").Where((field, i) => i == 1 || i == 4));
	}

	[Fact]
	public void PointsMeterMusicAndPoolFollowTheMultiplier()
	{
		Game.Step("1");
		string[] levels = { "2 X1 1 0 0 0", "4 X2 1 0 1 0", "7 X3 0.6666667 1 0 0", "11 X4 0.5 1 0 1", "16 X5 0.4 1 0 1" };
		for (int level = 1; level <= 5; level++)
		{
			// Passing the difference steps the multiplier to exactly this level. Fields 5, 6, 8
			// and 10 to 12 are points, multiplier, fill and the first three music parameters.
			Game.mainCamera.GetComponent<MultiplierSystem>().ChangeMultiplier(level - gc.mult);
			Assert.Equal(levels[level - 1], string.Join(" ", Step("1").Select(field => field.Split(' ').Last()).Where((field, i) => i == 5 || i == 6 || i == 8 || i > 9 && i < 13)));
			// Assert.Same compares references, so compatibleTubes must be the pool array itself,
			// with tubes3 from level 3 up.
			Assert.Same(new[] { gc.tubes1, gc.tubes2, gc.tubes3, gc.tubes3, gc.tubes3 }[level - 1], gc.compatibleTubes);
		}
	}

	[Fact]
	public void RestartRebuildsTheLevel()
	{
		Game.Step("40");
		Assert.Equal(new[] { "ship (0.00, 0.00, 0.00) roll 0", "", "tubes 1" }, Step("R").Where((field, i) => i == 1 || i == 7 || i == 9));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("ship (0.00, 0.00, 0.50) roll 0", Step("1")[1]);
	}

	[Fact]
	public void DifficultyMixFillsThePoolsInOrder()
	{
		// Keeps only the log lines that are one character long and expects these seven in this
		// order.
		Assert.Equal(new[] { "3", "1", "2", "1", "2", "1", "3" }, Log("7").Split('\n').Where(line => line.Length == 1));
	}

	[Fact]
	public void GroundRayLogsWhatItHits()
	{
		Assert.DoesNotContain("Ground", Log("13"));
		Assert.Contains("Ground", Log("2"));
	}

	[Fact]
	public void PoolsFollowTheClampedMultiplier()
	{
		RandomGeneration tube = gc.tubes1[0].GetComponent<RandomGeneration>();
		int[] mults = { 0, 2, 3, 7 }, percent = { 66, 25, 9, 44, 45, 11, 20, 61, 19, 9, 66, 25 };
		for (int m = 0; m < 4; m++)
		{
			int[] count = new int[3];
			for (int i = 0; i < 1000; i++)
			{
				gc.mult = mults[m];
				// Start is private, so it is called by reflection; after each call, the tube's
				// compatibleTubes is read to see which pool it holds.
				typeof(RandomGeneration).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tube, null);
				count[Array.IndexOf(new[] { gc.tubes1, gc.tubes2, gc.tubes3 }, tube.compatibleTubes)]++;
			}
			Assert.Equal(m + 1, gc.mult);
			// After mult 0, 2, 3 and 7, the test expects 1, 2, 3 and 4. Each pool count must be
			// within 80 of its percent times 10, for example 660, 250 and 90 for the first.
			Assert.All(new[] { 0, 1, 2 }, pool => Assert.InRange(count[pool] - percent[m * 3 + pool] * 10, -80, 80));
		}
	}
}
