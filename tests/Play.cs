using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from empty saved data and plays it through the example's
/// scenes and commands, as a user does.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();
	protected EndlessCore ec;
	protected GameCore gc;

	protected Play()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		GlobalVars.rated = false;
		Engine.played.Clear();
		Input.acceleration = Vector3.zero;
		Scenes.Start();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Scenes.Run(line);
	}

	/// <summary>Loads the scene as a script does and runs its first frame.</summary>
	protected static void Open(string scene)
	{
		Application.LoadLevel(scene);
		Engine.EndFrame();
		Run("frames 1");
	}

	protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static bool Padlock(string city) => GameObject.Find(city).GetComponent<LevelButton>().padlock.enabled;
	protected int Count(string line) => output.ToString().Split('\n').Count(l => l == line);

	/// <summary>Opens game_scene on the route with EndlessCore's spawners shut, so only what a test brings comes at the car.</summary>
	protected void Drive(string level)
	{
		PlayerPrefs.SetString("level", level);
		Open("game_scene");
		ec = EndlessCore.instance;
		gc = GameCore.instance;
		ec.spawn_every_m = ec.spawn_coins_every_m = ec.spawn_fuel_every_m = ec.spawn_ammo_every_m = int.MaxValue;
	}

	protected float CarX => gc.car.transform.position.x;

	/// <summary>Tilts for one frame, just enough to bring the car to x.</summary>
	protected void Steer(float x) => Run(FormattableString.Invariant($"tilt {(x - CarX) / 0.2f}"), "frames 1", "tilt 0");

	/// <summary>Puts one of EndlessCore's pickups just ahead of the car and lets it roll in.</summary>
	protected void Pick(GameObject pickup)
	{
		GameObject.Instantiate(pickup, gc.car.transform.position + new Vector3(0, 0, 3), Quaternion.identity);
		Run("frames 10");
	}

	/// <summary>Opens EndlessCore's traffic spawner for one frame at a time until it gives the kind wanted; the others are cleared away.</summary>
	protected EndlessCarController Spawn(bool criminal)
	{
		while (true)
		{
			ec.spawn_every_m = 0;
			Run("frames 1");
			ec.spawn_every_m = int.MaxValue;
			EndlessCarController car = GameObject.FindGameObjectsWithTag("Opponent").Last().GetComponent<EndlessCarController>();
			if (car.is_badguy == criminal) return car;
			GameObject.Destroy(car.gameObject);
			ec.badguy_active = false;
		}
	}

	/// <summary>Steers in line with the car ahead, fires one shot and lets it fly.</summary>
	protected void Shoot(EndlessCarController target)
	{
		Steer(target.transform.position.x);
		Run("hold btn_fire", "frames 1", "release btn_fire", "frames 40");
	}
}
